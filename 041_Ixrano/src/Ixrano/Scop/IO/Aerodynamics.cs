/*
 * Stores a drag coefficient and frontal size; frontArea2 returns width × height rounded to two
 * decimals, and assigning it rescales height.
 */
using System;

namespace Ixrano.Scop.IO
{
	public struct Aerodynamics
	{
		public double airResistanceCoefficient;

		public double width;

		public double height;

		public double frontArea2
		{
			get
			{
				return Math.Round(width * height, 2);
			}
			set
			{
				height = value / width;
			}
		}
	}
}
