/*
 * Exposes an ECU's identification, with one string property for each common field plus generic
 * access by Byte id number. GetExistingIds lists the id numbers present, and GetId or GetIdRawData
 * return one of them as text or as raw bytes, each reporting a ScommHResult.
 */
using Smapi.Errors;

using System;

namespace Smapi.Types
{
	/// <summary>
	/// BaseType interface for SMAPI Ecu_id
	/// </summary>
	public interface ICEcuId
		: ICBaseInterface
	{
		String VehicleManSparePartNo { get; }

		String VehicleManECUswNo { get; }

		String VehicleManECUswVerNo { get; }

		String VehicleManECUhwNo { get; }

		String SystemSupp { get; }

		String SystemSuppECUhwNo { get; }

		String SystemSuppECUhwVerNo { get; }

		String SystemSuppECUswNo { get; }

		String SystemSuppECUswVerNo { get; }

		String SystemNameOrEngineType { get; }

		String ECUManufacturingDate { get; }

		String VehicleIdNo { get; }

		String ECUSerialNo { get; }

		ScommHResult GetId(Byte idNumber, out String id);

		ScommHResult GetIdRawData(Byte idNumber, out Byte[] rawdata);

		ScommHResult GetExistingIds(out Byte[] ids);
	}
}
