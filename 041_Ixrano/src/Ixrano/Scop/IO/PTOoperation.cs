/*
 * Records one PTO use (power, engine rev and time used) and counts it equal to another boxed
 * PTOoperation when all three doubles match under double.Equals.
 */
namespace Ixrano.Scop.IO
{
	public struct PTOoperation
	{
		public double power;

		public double engineRev;

		public double timeUsed;

		public override bool Equals(object obj)
		{
			PTOoperation pTOoperation = (PTOoperation)obj;
			return power.Equals(pTOoperation.power) && engineRev.Equals(pTOoperation.engineRev) && timeUsed.Equals(pTOoperation.timeUsed);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
