/*
 * Stands for a resource that has no formula: it only hands its node to Formula and reports
 * FormulaType.None.
 */
using System;
using Ixrano.Sdp.Ecu.Facade.Resource;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Ecu.Resource
{
    internal class NoFormula : Formula
    {
        public NoFormula(IPLC plc) : base(plc)
        {
        }

        public override FormulaType Type
        {
            get 
            {
                return FormulaType.None;
            }
        }
    }
}
