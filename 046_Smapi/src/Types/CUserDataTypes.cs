using System;
using System.Collections.Generic;

namespace Smapi.Types
{
    /// <summary>
    /// User-defined value types.
    /// </summary>
    internal class CUserDataTypes : IDisposable
    {
        #region Private Static Fields

        /// <summary>
        /// User data type map
        /// </summary>
        private static readonly Dictionary<string, ICUserData.UserDataType> _typeMap;

        #endregion


        #region Constructors


        /// <summary>
        /// Static constructor - initializes the type map
        /// </summary>
        static CUserDataTypes()
        {
            // The default comparer makes names case-sensitive and exact, so "Unsigned int" or
            // "unsigned  int" do not match. A repeated name makes Add throw, which fails type
            // initialization and leaves both Find methods unusable.
            _typeMap = new Dictionary<string, ICUserData.UserDataType>();

            // Each category is stored under exactly one name, so Find(UserDataType) has a single
            // answer. Adding an alias would make its result depend on dictionary enumeration
            // order.
            _typeMap.Add("string", ICUserData.UserDataType.String);
            _typeMap.Add("byte vector", ICUserData.UserDataType.ByteVector);
            _typeMap.Add("IxranoState", ICUserData.UserDataType.IxranoState);

            _typeMap.Add("enum", ICUserData.UserDataType.Enum);
            _typeMap.Add("float", ICUserData.UserDataType.Float);
            _typeMap.Add("double", ICUserData.UserDataType.Double);

            _typeMap.Add("short", ICUserData.UserDataType.Short);
            _typeMap.Add("int", ICUserData.UserDataType.Int);
            _typeMap.Add("long", ICUserData.UserDataType.Long);

            _typeMap.Add("bool", ICUserData.UserDataType.Bool);

            _typeMap.Add("unsigned short", ICUserData.UserDataType.UShort);
            _typeMap.Add("unsigned int", ICUserData.UserDataType.UInt);
            _typeMap.Add("unsigned long", ICUserData.UserDataType.ULong);
        }


        #endregion


        #region Public Static Methods


        /// <summary>
        /// Finds the name of a type
        /// </summary>
        /// <param name="valueType">User data type</param>
        /// <returns>Value type name</returns>
        public static string Find(ICUserData.UserDataType valueType)
        {
            // Categories without an entry, including Error itself, return the "Error" string. Both
            // the check and the loop scan the whole map.
            if (_typeMap.ContainsValue(valueType) == true)
            {
                foreach (KeyValuePair<string, ICUserData.UserDataType> item in _typeMap)
                {
                    if (item.Value == valueType)
                    {
                        return item.Key;
                    }
                }
            }
            return "Error";
        }

        /// <summary>
        /// Finds a predefined value type
        /// </summary>
        /// <param name="valueType">Value type name</param>
        /// <returns>User data type</returns>
        public static ICUserData.UserDataType Find(string valueType)
        {
            // A null name makes ContainsKey throw ArgumentNullException instead of returning
            // Error.
            if (_typeMap.ContainsKey(valueType) == true)
            {
                return _typeMap[valueType];
            }
            return ICUserData.UserDataType.Error;
        }


        #endregion


        #region IDisposable implementation


        /// <summary>
        /// Dispose pattern - proper
        /// </summary>
        /// <param name="disposing">Must be true if Dispose() is called by the user directly</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Disposes this object
        /// 
        /// This is only called directly by the user, so we can call the proper "protected" Dispose().
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }


        #endregion
    }
}
