using System;
using System.Globalization;
using System.Security.Permissions;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Scomm.Resource
{
	public class ExternalErrorCode
	{
		internal ExternalErrorCode(IPLC plc, InternalErrorCode internalErrorCode)
		{
			try
			{
				// Name is read as hexadecimal text; a missing or unparsable value becomes 0.
				Name = int.Parse(plc.GetAttribute("Name").ToString(), NumberStyles.AllowHexSpecifier);
			}
			catch (Exception)
			{
				Name = 0;
			}
			Action = plc.GetAttribute("Action").ToString();

			InternalErrorCode = internalErrorCode;

			//Not all external error codes have a description
			var description = string.Empty;
            // Description stays null when the attribute is absent.
            if (plc.GetAttribute("Description", ref description))
            {
                Description = description;
            }
		}

		public string InternalDescription
		{
			get { return InternalErrorCode.Description; }
		}

		/// <summary>
		/// InternalErrorCode belonging to this description.
		/// </summary>
		public InternalErrorCode InternalErrorCode { get; private set; }

		/// <summary>
		/// External description of the error.
		/// </summary>
		public string Description { get; private set; }

		/// <summary>
		/// Error code integer.
		/// </summary>
		public int Name { get; private set; }

		/// <summary>
		/// The action that is to be taken.
		/// </summary>
		public string Action { get; private set; }
	}

	public class InternalErrorCode
	{
		internal InternalErrorCode(IPLC plc)
		{
			Name = plc.GetAttribute("Name").ToString();

			//not all errors have a description
			var description = string.Empty;
			if (plc.GetAttribute("Description", ref description))
			{
				Description = description;
			}
			// Id may come out null when the attribute is empty.
			Id = plc.GetAttribute("Id").ToLong();
		}

		public string Name { get; private set; }
		public string Description { get; private set; }
		/// <summary>
		/// Id can be empty.
		/// </summary>
		public long? Id { get; private set; }
	}
}
