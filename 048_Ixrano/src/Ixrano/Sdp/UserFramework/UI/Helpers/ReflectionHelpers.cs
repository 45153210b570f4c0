using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;


namespace Ixrano.Sdp.UserFramework.UI.Helpers
{
    internal class ReflectionHelpers
    {
        /// <summary>
        /// Returns the short name of the assembly
        /// Use this on only UI assemblies - See remarks
        /// </summary>
        /// <param name="ass">Assembly to assess</param>
        /// <remarks>This assumes that the assembly follows the naming convention of ending with '.UI'
        /// and thus, should be used only on assemblies that indeed end with Ui or UI.
        /// Otherwise the function assumes that the assembly is an irregular assembly and throws 
        /// an unexpected exception</remarks>
        /// <returns>Short name of the assembly in string format</returns>
        public static string GetUIAssemblyShortName(Assembly ass)
        {
            if (ass == null) throw new ArgumentNullException("GetUIAssemblyShortName: Assembly not provided");

            char[] delimiters = new char[] { ',' };
            string strAssFullName = ass.FullName;
            string[] tempAssFullName = strAssFullName.Split(delimiters);
            if (tempAssFullName.Count() == 0) throw new ApplicationException("GetUIAssemblyShortname: Unexpected error occured when parsing assembly Full Name");

            // first part of the assembly name return value is the actual name (second would be the version, etc)
            string tempAssName = tempAssFullName[0];
            // Only the length is checked, not the suffix; a name of two characters or fewer would
            // leave nothing once the suffix is trimmed.
            if (tempAssName.Length <= 2) throw new ApplicationException("GetUIAssemblyShortname: Provided assembly does not seem to be an UI assembly. UI assembly names have to follow the naming convention of ending with 'UI'");

            // Drops the last two characters whatever they are, so "Diag.UI" becomes "Diag." with
            // the dot kept.
            tempAssName = tempAssName.Substring(0, tempAssName.Length - 2);

            return tempAssName;
        }


        #region ContentProperty
        /// <summary>
        /// Gets the resource-object that corresponds with the given DependencyObject.
        /// </summary>
        /// <param name="dependencyObject">The DependencyObject instance.</param>
        /// <returns>The resource object reference.</returns>
        public static object GetContent(DependencyObject dependencyObject)
        {
            // A null object is ignored instead of throwing, and the result is null.
            if (dependencyObject == null)
                return null;

            PropertyInfo contentProperty = GetContentPropertyInfo(dependencyObject);
            if (contentProperty == null)
                throw new ArgumentException("Found no (unambiguous) 'ContentProperty' Property.");

            return contentProperty.GetValue(dependencyObject, null);
        }

        /// <summary>
        /// Finds and sets the designated contentproperty property of the DependencyObject instance.
        /// </summary>
        /// <param name="dependencyObject">The DependencyObject instance.</param>
        /// <param name="resourceObject">The resource object.</param>
        public static void SetContent(DependencyObject dependencyObject, object resourceObject)
        {
            // A null object is ignored and nothing is set.
            if (dependencyObject == null)
                return;

            PropertyInfo contentProperty = GetContentPropertyInfo(dependencyObject);
            if (contentProperty == null)
                throw new ArgumentException("Found no unambiguous, writable, 'ContentProperty' Property.");


            Type contentPropertyType = contentProperty.PropertyType;
            if (IsUnaryGenericCollection(contentPropertyType))
            {
                // In the case where the ContentProperty is denoted by a collection, clear the collection
                // and copy over the incoming items
                MethodInfo clearMethod = contentPropertyType.GetMethod("Clear");
                // Clear runs before the null check, so passing null empties the collection. The
                // existing collection instance is reused, never replaced.
                clearMethod.Invoke(contentProperty.GetValue(dependencyObject, null), null);


                if (resourceObject != null)
                {
                    // If the incoming object is also a unary collection, simply iterate through and copy over the items 
                    Type resourceObjectType = resourceObject.GetType();
                    if (IsUnaryGenericCollection(resourceObjectType))
                    {
                        IEnumerable resourceObjectCollection = resourceObject as IEnumerable;
                        // Items are added one at a time through the content property type's own
                        // Add method, in the order the source enumerates them.
                        foreach (object resourceObjectItem in resourceObjectCollection)
                        {
                            object[] args = new object[1];
                            args[0] = resourceObjectItem;

                            MethodInfo addMethod = contentPropertyType.GetMethod("Add");
                            addMethod.Invoke(contentProperty.GetValue(dependencyObject, null), args);
                        }
                    }
                    else
                    {
                        // A single object that is not a collection is added as the only item.
                        object[] args = new object[1];
                        args[0] = resourceObject;

                        MethodInfo addMethod = contentPropertyType.GetMethod("Add");
                        addMethod.Invoke(contentProperty.GetValue(dependencyObject, null), args);
                    }
                }
            }
            else
            {
                // A property that is not a collection is overwritten, and null is written as is.
                contentProperty.SetValue(dependencyObject, resourceObject, null);
            }
        }

        /// <summary>
        /// Gets the content property info.
        /// </summary>
        /// <param name="dependencyObject">The DependencyObject instance.</param>
        /// <returns>The content property, or null if there is no single ContentPropertyAttribute.</returns>
        private static PropertyInfo GetContentPropertyInfo(DependencyObject dependencyObject)
        {
            // Passing true includes attributes declared on base classes, so a control inherits its
            // parent's content property.
            object[] contentPropertyAttributes = dependencyObject.GetType().GetCustomAttributes(typeof(ContentPropertyAttribute), true);
            if (contentPropertyAttributes == null)
                return null;

            // Anything other than exactly one attribute is treated as no content property, and the
            // callers then throw.
            if (contentPropertyAttributes.Count() != 1)
                return null;

            ContentPropertyAttribute contentPropertyAttribute = contentPropertyAttributes[0] as ContentPropertyAttribute;
            // Returns null when no public instance property has that name, which the callers also
            // report as an ArgumentException.
            PropertyInfo contentProperty = dependencyObject.GetType().GetProperty(contentPropertyAttribute.Name);

            return contentProperty;
        }


        /// <summary>
        /// Gets a value indicating if the type has a unary generic collection interface implemented
        /// that will return true if the specified type implements the singleline type 'ICollection&lt;T&gt;' interface
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>True if the specified type implements the singleline type 'ICollection&lt;T&gt;' interface
        /// otherwise false.</returns>
        public static bool IsUnaryGenericCollection(Type type)
        {
            // Matches by the interface name and arity only, so List<string> and arrays count, but
            // string does not.
            bool ret = type.GetInterface("ICollection`1") != null;
            return ret;
        }
        #endregion ContentProperty
    }
}
