/*
 * Holds a signal state split into six parts: status, level, signal type, output type, input type
 * and a raw byte. Each part can be read as a typed value or as a string, and set in three ways:
 * through the property setter, from a string, or from the typed value, with the two Set methods
 * reporting a ScommHResult. Every enum below reserves -1 for its error member.
 */
using System;
using Smapi.Errors;

namespace Smapi.Types
{
	public interface ICIxranoState
		: ICBaseInterface
	{
		SignalStatus StatusOfSignal { get; set; }

		String StatusOfSignalAsString { get; }

		ScommHResult SetStatusOfSignal(String status);

		ScommHResult SetStatusOfSignal(SignalStatus status);

		SignalLevel LevelOfSignal { get; set; }

		String LevelOfSignalAsString { get; }

		ScommHResult SetLevelOfSignal(String level);

		ScommHResult SetLevelOfSignal(SignalLevel level);

		SignalType TypeOfSignal { get; set; }

		String TypeOfSignalAsString { get; }

		ScommHResult SetTypeOfSignal(String type);

		ScommHResult SetTypeOfSignal(SignalType type);

		OutputType TypeOfOutput { get; set; }

		String TypeOfOutputAsString { get; }

		ScommHResult SetTypeOfOutput(String type);

		ScommHResult SetTypeOfOutput(OutputType type);

		InputType TypeOfInput { get; set; }

		String TypeOfInputAsString { get; }

		ScommHResult SetTypeOfInput(String type);

		ScommHResult SetTypeOfInput(InputType type);

		Byte RawValue { get; set; }

		String RawValueAsString { get; }

		ScommHResult SetRawValue(String value);

		ScommHResult SetRawValue(Byte value);

		/// <summary>
		/// Real input codes run from 0 to 3, so inErr at -1 cannot collide with any of them.
		/// </summary>
		public enum InputType : int
		{
			PullDownUp = 0x03,
			PullUp = 0x02,
			PullDown = 0x01,
			inErr = -1,
			InternalCAN = 0x00
		}

		public enum OutputType : int
		{
			Internal = 0x00,
			ThreeState = 0x03,
			HighSide = 0x02,
			LowSide = 0x01,
			OutErr = -1
		}

		public enum SignalLevel : int
		{
			Reserved = 0x03,
			High = 0x02,
			Middle = 0x01,
			Low = 0x00,
			LevelErr = -1
		}

		/// <summary>
		/// Status codes fill 0 to 7, three of them reserved; StatusErr alone is -1.
		/// </summary>
		public enum SignalStatus : int
		{
			Reserved3 = 0x07,
			Reserved2 = 0x06,
			Reserved1 = 0x05,
			ActiveFunction2 = 0x04,
			NotAvailable = 0x03,
			PError = 0x02,
			ActiveFunction1 = 0x01,
			NotActivated = 0x00,
			StatusErr = -1
		}

		/// <summary>
		/// Only two real codes, 0 for Input and 1 for Output, with SignalErr at -1.
		/// </summary>
		public enum SignalType : int
		{
			Output = 0x01,
			Input = 0x00,
			SignalErr = -1
		}
	}
}
