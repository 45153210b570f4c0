/*
 * Shares one static warning list across the program; it is null until first assigned through the
 * property.
 */
using System.Collections.Generic;

namespace Ixrano.Scop.IO
{
    public class CommonDataStore
    {
        public static List<Warning> ListOfWarning 
        {
            get { return CommonDataStore.listOfWarnings; }
            set{ CommonDataStore.listOfWarnings = value; }
        }

        private static List<Warning> listOfWarnings;
    }
}
