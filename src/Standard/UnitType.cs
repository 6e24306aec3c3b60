/*
 * Lists the kinds of physical quantity a value can be measured in, each pinned to an explicit
 * integer so stored or compared numbers stay stable even if members are reordered. None is zero,
 * so a default or unset UnitType reads as None.
 */
namespace Quarovan.WTIStability.Data.Standard
{
	public enum UnitType
	{
		None = 0,
		Angle = 1,
		Length = 2,
		TinyLength = 3,
		Area = 4,
		Volume = 5,
		AreaPerLength = 6,
		VolumePerLength = 7,
		Force = 8,
		PressurePerLength = 9,
		Pressure = 10,
		Moment = 11,
		Weight = 12,
		WeightPerLength = 13,
		Time = 14,
		InverseTime = 15,
		HourDayYearTime = 16,
		Transmissivity = 17,
		Discharge = 18,
		DischargePerLength = 19,
		DischargePerArea = 20,
		Velocity = 21,
		TinyVelocity = 22,
		Acceleration = 23,
		Permeability = 24,
		Amount = 25,
		AmountPerYear = 26,
		AmountPerLength = 27,
		AmountPerArea = 28,
		AmountPerVolume = 29,
		Fractions = 30,
		Number = 31,
		NumberPerYear = 32,
		Probability = 33,
		ProbabilityPerYear = 34,
		ProbabilityPerKmPerYear = 35,
		Temperature = 36,
		MassTransport = 37,
		BendingStiffness = 38,
		Depth = 39,
		Density = 40,
		DynamicViscosity = 41,
		KinematicViscosity = 42,
		Enthalpy = 43,
		SmallLength = 44,
		LargePressure = 45,
		Percentage = 46,
		/// <summary>
		/// Values run without gaps from 0 to 47, so any integer in that range maps to a named
		/// member.
		/// </summary>
		LargeLength = 47,
	}
}
