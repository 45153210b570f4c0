/*
 * Holds a mission as seven lists: road topography and surface names, PTO values, cruising speeds,
 * GTW, drive axle weights and PTO operations. Equals checks the lists in that order and returns at
 * the first difference.
 */
using System.Collections.Generic;

namespace Ixrano.Scop.IO
{
	public struct Mission_str
	{
		public List<string> roadTopography;

		public List<string> roadSurface;

		public List<double> PTO;

		public List<double> cruisingSpeed;

		public List<double> GTW;

		public List<double> driveAxleWeight;

		public List<PTOoperation> ptoOperations;

		public override bool Equals(object obj)
		{
			// Every mismatch returns false at once, so reaching the final return with flag true
			// means all seven lists matched.
			bool flag = true;
			// obj must be a boxed Mission_str; unboxing null or another type throws.
			Mission_str mission_str = (Mission_str)obj;
			// For each list, both null counts as equal, while exactly one null or a different
			// count counts as unequal; otherwise elements are compared by index. Two empty lists
			// are equal, but a null list and an empty list are not.
			if (roadTopography != null)
			{
				// If this list is non-null but the other side's is null, the lists are unequal.
				if (mission_str.roadTopography != null && roadTopography.Count == mission_str.roadTopography.Count)
				{
					for (int i = 0; i < roadTopography.Count; i++)
					{
						// string.Equals is called on this side's element, so a null entry here
						// throws, while a null entry only on the other side simply gives false.
						if (roadTopography[i].Equals(mission_str.roadTopography[i]))
						{
							flag = true;
							continue;
						}
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if (mission_str.roadTopography == null)
			{
				flag = true;
			}
			else
			{
				return false;
			}
			if (roadSurface != null)
			{
				if (mission_str.roadSurface != null && roadSurface.Count == mission_str.roadSurface.Count)
				{
					for (int i = 0; i < roadSurface.Count; i++)
					{
						if (roadSurface[i].Equals(mission_str.roadSurface[i]))
						{
							flag = true;
							continue;
						}
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if (mission_str.roadSurface == null)
			{
				flag = true;
			}
			else
			{
				return false;
			}
			if (PTO != null)
			{
				if (mission_str.PTO != null && PTO.Count == mission_str.PTO.Count)
				{
					for (int i = 0; i < PTO.Count; i++)
					{
						// double.Equals makes NaN match NaN and 0.0 match -0.0. Order matters, so
						// [1, 2] and [2, 1] are unequal.
						if (PTO[i].Equals(mission_str.PTO[i]))
						{
							flag = true;
							continue;
						}
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if (mission_str.PTO == null)
			{
				flag = true;
			}
			else
			{
				return false;
			}
			if (cruisingSpeed != null)
			{
				if (mission_str.cruisingSpeed != null && cruisingSpeed.Count == mission_str.cruisingSpeed.Count)
				{
					for (int i = 0; i < cruisingSpeed.Count; i++)
					{
						if (cruisingSpeed[i].Equals(mission_str.cruisingSpeed[i]))
						{
							flag = true;
							continue;
						}
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if (mission_str.cruisingSpeed == null)
			{
				flag = true;
			}
			else
			{
				return false;
			}
			if (GTW != null)
			{
				if (mission_str.GTW != null && GTW.Count == mission_str.GTW.Count)
				{
					for (int i = 0; i < GTW.Count; i++)
					{
						if (GTW[i].Equals(mission_str.GTW[i]))
						{
							flag = true;
							continue;
						}
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if (mission_str.GTW == null)
			{
				flag = true;
			}
			else
			{
				return false;
			}
			if (driveAxleWeight != null)
			{
				if (mission_str.driveAxleWeight != null && driveAxleWeight.Count == mission_str.driveAxleWeight.Count)
				{
					for (int i = 0; i < driveAxleWeight.Count; i++)
					{
						if (driveAxleWeight[i].Equals(mission_str.driveAxleWeight[i]))
						{
							flag = true;
							continue;
						}
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if (mission_str.driveAxleWeight == null)
			{
				flag = true;
			}
			else
			{
				return false;
			}
			if (ptoOperations != null)
			{
				if (mission_str.ptoOperations != null && ptoOperations.Count == mission_str.ptoOperations.Count)
				{
					for (int i = 0; i < ptoOperations.Count; i++)
					{
						// Each PTOoperation is compared through its own Equals on power, engine
						// rev and time used.
						if (ptoOperations[i].Equals(mission_str.ptoOperations[i]))
						{
							flag = true;
							continue;
						}
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if (mission_str.ptoOperations == null)
			{
				flag = true;
			}
			else
			{
				return false;
			}
			return flag;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
