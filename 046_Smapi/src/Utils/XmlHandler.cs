/*
 * Reads and builds XML documents through slash-separated paths of plain element names. Every
 * public method first runs the path through EncodePath, which drops empty segments and escapes
 * each name with XmlConvert.EncodeName, so the path is treated as literal names rather than XPath
 * syntax. Creation walks the path segment by segment, adding any missing elements, then sets text,
 * an attribute or a supplied node on the last one. Results are reported as CreationResult values
 * rather than exceptions, and PreviousValue keeps the text that the latest overwrite replaced.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace Smapi.Utils
{
	internal class XmlHandler
	{
		public enum CreationResult
		{
			Created,
			Overwritten,
			ExistsUntouched,
			Failed,
			Removed
		};

		XmlDocument _xmlDocument;

		/// <summary>
		/// Changes only when a node's text or an attribute value is overwritten; other outcomes
		/// leave the last replaced value.
		/// </summary>
		string _previousValue = String.Empty;
		/// <summary>
		/// When false, CreateNode leaves the text of an existing node unchanged.
		/// </summary>
		bool _overWrite = true;

		public bool OverWrite
		{
			get { return _overWrite; }
			set { _overWrite = value; }
		}

		public string PreviousValue
		{
			get { return _previousValue; }
		}

		public XmlHandler(string filename)
		{
			_xmlDocument = new XmlDocument();
			// No external resources are resolved while loading the file.
			_xmlDocument.XmlResolver = null;
			_xmlDocument.Load(filename);
		}

		public XmlHandler()
		{
			_xmlDocument = new XmlDocument();
			// The declaration becomes the document's only child, which is what lets
			// CreatePathNodeInternal add exactly one root element later.
			XmlDeclaration xmlDeclaration = _xmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", "");
			_xmlDocument.AppendChild(xmlDeclaration);
		}

		public XmlDocument Document
		{
			get { return _xmlDocument; }
		}

		/// <summary>
		/// Unlike the other getters, errors from compiling or selecting are not caught here.
		/// </summary>
		public XPathNodeIterator GetIterator(string path)
		{
			XPathNavigator navigator;
			XPathExpression expression;
			String encodedPath = EncodePath(path);

			navigator = _xmlDocument.CreateNavigator();
			expression = navigator.Compile(encodedPath);
			return navigator.Select(expression);
		}

		public XmlNode GetNode(string path)
		{
			XmlNode node = null;
			string encodedPath = EncodePath(path);
			try
			{
				// An empty path, such as "/", returns the first child, which for a document built
				// by the parameterless constructor is the XML declaration.
				if (encodedPath != string.Empty)
				{
					node = _xmlDocument.SelectSingleNode(encodedPath);
				}
				else
				{
					node = _xmlDocument.FirstChild;
				}
			}
			catch (Exception)
			{
				node = null;
			}

			return node;
		}

		public XmlNodeList GetNodes(string path)
		{
			XmlNodeList nodes = null;
			string encodedPath = EncodePath(path);
			try
			{
				if (encodedPath != string.Empty)
				{
					nodes = _xmlDocument.SelectNodes(encodedPath);
				}
				else
				{
					nodes = _xmlDocument.ChildNodes;
				}
			}
			catch (Exception)
			{
				nodes = null;
			}

			return nodes;
		}

		public XmlAttribute GetAttribute(string path, string attrName)
		{
			XmlAttribute attr = null;

			try
			{
				XmlNode node = GetNode(path);

				if (node == null)
				{
					return attr;
				}

				// A missing attribute gives null. A node without an attribute collection, such as
				// the declaration, throws here, and that also ends in null.
				attr = node.Attributes[attrName];
			}
			catch (Exception)
			{
				attr = null;
			}

			return attr;
		}

		public CreationResult CreateNode(string path, string nodeText)
		{
			CreationResult result;

			string encodedPath = EncodePath(path);

			result = CreatePathInternal(encodedPath);

			if (result == CreationResult.Failed)
			{
				return CreationResult.Failed;
			}

			// Text is written when the last segment was just created, or when overwriting is on.
			// Example with OverWrite true: "cfg/port" already holding "1" and nodeText "2" returns
			// Overwritten and sets PreviousValue to "1". With the same text it returns
			// ExistsUntouched. A new path returns Created, and PreviousValue becomes empty.
			if (result == CreationResult.Created || _overWrite == true)
			{
				CreationResult finalResult = UpdateNodeValue(encodedPath, nodeText);

				if (finalResult == CreationResult.Failed)
				{
					return CreationResult.Failed;
				}

				if (result != CreationResult.Created)
				{
					result = finalResult;
				}
			}

			return result;
		}

		public CreationResult CreateNode(string path)
		{
			string encodedPath = EncodePath(path);

            // Only builds the path; the result describes the last segment.
            CreationResult result = CreatePathInternal(encodedPath);

            return result;
		}

		public CreationResult CreateAttribute(string path, string attrName, string attrText)
		{
			string encodedPath = EncodePath(path);

			// For an empty path CreatePathInternal succeeds, but the attribute step fails, because
			// selecting with an empty XPath expression throws.
			if (CreatePathInternal(encodedPath) == CreationResult.Failed)
			{
				return CreationResult.Failed;
			}

			return CreateAttributeInternal(encodedPath, attrName, attrText);
		}

		public CreationResult CreateAttribute(string path, string attrName)
		{
			return CreateAttribute(path, attrName, String.Empty);
		}

		public CreationResult AddNode(string path, XmlNode newNode)
		{
			string encodedPath = EncodePath(path);

			if (CreatePathInternal(encodedPath) == CreationResult.Failed)
			{
				return CreationResult.Failed;
			}
			
			return AddNodeInternal(encodedPath, newNode);
		}

		#region "Helper functions"

		private string[] SplitPath(string path)
		{
			// Empty segments from leading, trailing or doubled slashes are dropped: "/a//b/"
			// yields a and b.
			string[] nodes = path.Split('/');
			List<string> encodedNodes = new List<string>();

			for (int i = 0; i < nodes.Length; ++i)
			{
				string node = nodes[i];
				if (node != string.Empty)
				{
					encodedNodes.Add(node);
				}
			}
			return encodedNodes.ToArray();
		}
		private string EncodePath(string path)
		{
			string[] nodes = SplitPath(path);

			StringBuilder encodedPath = new StringBuilder();
			for (int i = 0; i < nodes.Length; ++i)
			{
				string temp = nodes[i];
				string encodedNode = XmlConvert.EncodeName(temp);
				if (encodedPath.Length == 0)
				{
					encodedPath.Append(encodedNode);
				}
				else
				{
					encodedPath.AppendFormat("/{0}", encodedNode);
				}
			}
			
			return encodedPath.ToString();
		}

		/// <summary>
		/// Counts every match, so duplicate siblings also count as existing.
		/// </summary>
		private bool NodeExists(String encodedPath, string nodeName)
		{
			XmlNodeList nodes;
			if (encodedPath != string.Empty)
			{
				nodes = _xmlDocument.SelectNodes(encodedPath + "/" + nodeName);
			}
			else
			{
				nodes = _xmlDocument.SelectNodes(nodeName);
			}

			return nodes.Count > 0;
		}

		private CreationResult CreatePathInternal(string encodedPath)
		{
			// An empty path creates nothing and reports ExistsUntouched. Otherwise the result is
			// that of the last segment: for "a/b" with a existing and b new, it is Created.
			CreationResult finalResult = CreationResult.ExistsUntouched;

			if (encodedPath != string.Empty)
			{
				string[] allNodes = SplitPath(encodedPath);
				StringBuilder nextPath = new StringBuilder();
				for (int i = 0; i < allNodes.Length; ++i)
				{
					string nodeName = allNodes[i];

					finalResult = CreatePathNodeInternal(nextPath.ToString(), nodeName);
					if (finalResult == CreationResult.Failed)
					{
						return CreationResult.Failed;
					}

					if (nextPath.Length == 0)
					{
						nextPath.Append(nodeName);
					}
					else
					{
						nextPath.AppendFormat("/{0}", nodeName);
					}
				}
			}
			return finalResult;
		}

		private CreationResult CreatePathNodeInternal(string encodedPath, string nodeName)
		{
			CreationResult result = CreationResult.ExistsUntouched;
			XmlNode newNode = null;

			if (NodeExists(encodedPath, nodeName) == false)
			{
				result = CreationResult.Failed;

				newNode = _xmlDocument.CreateNode(XmlNodeType.Element, nodeName, string.Empty);

				// A top-level element is added only while the document has exactly one child,
				// normally the declaration; once a root is present, any other top-level name
				// fails.
				if (encodedPath == string.Empty)
				{
					if (_xmlDocument.ChildNodes.Count != 1)
					{
						result = CreationResult.Failed;
					}
					else
					{
						_xmlDocument.AppendChild(newNode);
						result = CreationResult.Created;
					}
				}
				else
				{
					try
					{
						// With duplicate parents the first match receives the child; a missing
						// parent throws on AppendChild and ends in Failed.
						XmlNode parentNode = _xmlDocument.SelectSingleNode(encodedPath);

						parentNode.AppendChild(newNode);

						result = CreationResult.Created;
					}
					catch (Exception)
					{
						result = CreationResult.Failed;
					}
				}
			}

			return result;
		}

		private CreationResult UpdateNodeValue(string encodedPath, string nodeText)
		{
			CreationResult result = CreationResult.Failed;
			XmlNode xmlNode = null;

			try
			{
				if (encodedPath != string.Empty)
				{
					xmlNode = _xmlDocument.SelectSingleNode(encodedPath);
					// Setting InnerText replaces all of the node's children with one text node.
					if (xmlNode.InnerText != nodeText)
					{
						_previousValue = xmlNode.InnerText;
						xmlNode.InnerText = nodeText;
						result = CreationResult.Overwritten;
					}
					else
					{
						result = CreationResult.ExistsUntouched;
					}
												
					return result;
				}
				// An empty path is never updated.
				return CreationResult.Failed;
			}
			catch (Exception)
			{
				result = CreationResult.Failed;
			}

			return result;
		}
		private CreationResult AddNodeInternal(String encodedPath, XmlNode newNode)
		{
			CreationResult result = CreationResult.Failed;
			XmlNode xmlNode = null;

			try
			{
				if (encodedPath != string.Empty)
				{
					xmlNode = _xmlDocument.SelectSingleNode(encodedPath);
					// AppendChild throws, and this returns Failed, when newNode belongs to a
					// different XmlDocument; create such nodes through Document.
					xmlNode.AppendChild(newNode);
				}
				else
				{
					// With an empty path the node goes straight under the document.
					xmlNode = _xmlDocument.AppendChild(newNode);
				}
				result = CreationResult.Created;
				
			}
			catch (Exception)
			{
				result = CreationResult.Failed;
			}

			return result;
		}
		private CreationResult CreateAttributeInternal(string encodedPath, string attrName, string attrText)
		{
			XmlAttribute attr;
			CreationResult result = CreationResult.Failed;

			try
			{
				XmlNode node = _xmlDocument.SelectSingleNode(encodedPath);
				if (node == null)
				{
					throw new Exception();
				}

				// An existing attribute is overwritten only if its value differs, and its old
				// value is kept in PreviousValue.
				attr = node.Attributes.GetNamedItem(attrName) as XmlAttribute;

				if (attr == null)
				{
					attr = _xmlDocument.CreateAttribute(attrName);
					attr.Value = attrText;

					node.Attributes.SetNamedItem(attr);
					result = CreationResult.Created;
				}
				else if (attr.Value != attrText)
				{
					_previousValue = attr.Value;
					attr.Value = attrText;
					result = CreationResult.Overwritten;
				}
				else
				{
					result = CreationResult.ExistsUntouched;
				}
			}
			catch (Exception)
			{
				result = CreationResult.Failed;
			}

			return result;
		}
		#endregion
	}
}
