/*
 * Records a chosen powertrain: engine, gearbox, retarder, rear axle and ratio, tyre dimension,
 * rolling resistance value, wheel count, drive layout, shift program and option flags. Each
 * property only reads or writes its private field.
 */
namespace Ixrano.Scop.IO
{
	public struct PowerTrainSelection_str
	{
		private string engine;

		private string gearBox;

		private bool retarderEnable;

		private string rearAxle;

		private double rearAxleRatio;

		/// <summary>
		/// Compared in Equals through Tyre_str's own Equals.
		/// </summary>
		private Tyre_str wheelDim;

		private double crriso;

		private int numberOfWheels;

		private bool frontWheelDrive;

		private string shiftProgram;

		private bool hasExhaustBrake;

		private bool accelerationLimiter;

		private bool powerGearing;

		private bool transferboxLow;

		private automaticGearboxApplication automaticGearboxApplication;

		private bool Opticruise;

		private string RetarderType;

		public string Engine
		{
			get
			{
				return engine;
			}
			set
			{
				engine = value;
			}
		}

		public string GearBox
		{
			get
			{
				return gearBox;
			}
			set
			{
				gearBox = value;
			}
		}

		public bool RetarderEnable
		{
			get
			{
				return retarderEnable;
			}
			set
			{
				retarderEnable = value;
			}
		}

		public string RearAxle
		{
			get
			{
				return rearAxle;
			}
			set
			{
				rearAxle = value;
			}
		}

		public double RearAxleRatio
		{
			get
			{
				return rearAxleRatio;
			}
			set
			{
				rearAxleRatio = value;
			}
		}

		public Tyre_str WheelDim
		{
			get
			{
				return wheelDim;
			}
			set
			{
				wheelDim = value;
			}
		}

		public double Crriso
		{
			get
			{
				return crriso;
			}
			set
			{
				crriso = value;
			}
		}

		public bool FrontWheelDrive
		{
			get
			{
				return frontWheelDrive;
			}
			set
			{
				frontWheelDrive = value;
			}
		}

		public string ShiftProgram
		{
			get
			{
				return shiftProgram;
			}
			set
			{
				shiftProgram = value;
			}
		}

		public int NumberOfWheels
		{
			get
			{
				return numberOfWheels;
			}
			set
			{
				numberOfWheels = value;
			}
		}

		public bool HasExhaustBrake
		{
			get
			{
				return hasExhaustBrake;
			}
			set
			{
				hasExhaustBrake = value;
			}
		}

		public bool AccelerationLimiter
		{
			get
			{
				return accelerationLimiter;
			}
			set
			{
				accelerationLimiter = value;
			}
		}

		public bool PowerGearing
		{
			get
			{
				return powerGearing;
			}
			set
			{
				powerGearing = value;
			}
		}

		public bool TransferboxLow
		{
			get
			{
				return transferboxLow;
			}
			set
			{
				transferboxLow = value;
			}
		}

		public automaticGearboxApplication AutomaticGearboxApplication
		{
			get
			{
				return automaticGearboxApplication;
			}
			set
			{
				automaticGearboxApplication = value;
			}
		}

		/// <summary>
		/// opticruise and retarderType wrap the capitalized fields Opticruise and RetarderType.
		/// </summary>
		public bool opticruise
		{
			get
			{
				return Opticruise;
			}
			set
			{
				Opticruise = value;
			}
		}

		public string retarderType
		{
			get
			{
				return RetarderType;
			}
			set
			{
				RetarderType = value;
			}
		}

		/// <summary>
		/// obj must be a boxed PowerTrainSelection_str, and engine, gearBox, rearAxle and
		/// shiftProgram must be non-null on this instance because Equals is called on them.
		/// transferboxLow, automaticGearboxApplication, Opticruise and RetarderType are not
		/// compared, so selections that differ only in those count as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool wheelDimEqual = wheelDim.Equals(((PowerTrainSelection_str)obj).wheelDim);
			return engine.Equals(((PowerTrainSelection_str)obj).engine) && gearBox.Equals(((PowerTrainSelection_str)obj).gearBox) && retarderEnable.Equals(((PowerTrainSelection_str)obj).retarderEnable) && rearAxle.Equals(((PowerTrainSelection_str)obj).rearAxle) && rearAxleRatio.Equals(((PowerTrainSelection_str)obj).rearAxleRatio) && wheelDimEqual && crriso.Equals(((PowerTrainSelection_str)obj).crriso) && numberOfWheels.Equals(((PowerTrainSelection_str)obj).numberOfWheels) && frontWheelDrive.Equals(((PowerTrainSelection_str)obj).frontWheelDrive) && hasExhaustBrake.Equals(((PowerTrainSelection_str)obj).hasExhaustBrake) && shiftProgram.Equals(((PowerTrainSelection_str)obj).shiftProgram) && accelerationLimiter.Equals(((PowerTrainSelection_str)obj).accelerationLimiter) && powerGearing.Equals(((PowerTrainSelection_str)obj).powerGearing);
		}

		public override int GetHashCode()
		{
			// The multiplications run left to right before the remainder: 6 wheels, a
			// five-character rearAxle and crriso 5.5 give 6 × 5 × 550 = 16500, and 16500 % 137 =
			// 60. Any crriso below 0.01 truncates to 0 and makes the result 0, and rearAxle must
			// be non-null.
			return numberOfWheels * rearAxle.Length * (int)(crriso * 100.0) % 137;
		}
	}
}
