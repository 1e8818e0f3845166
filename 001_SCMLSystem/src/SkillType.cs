/// <summary>
/// Nineteen skill kinds counting up from BiogelBooster = 0; RacerSpeed, after the blank line, still
/// follows on as 18.
/// </summary>
public enum SkillType {
	BiogelBooster = 0,
	BiogelPickup,
	EnergyInterval,
	EnergyAmount,
	EnergyPickup,
	ShieldInterval,
	ShieldCount,
	ShieldPickup,
	MuncherInterval,
	MuncherPickup,
	WarpDistance,
	WarpPickup,
	AutoRevive,
	ZombieSpeed,
	JetpackInterval,
	JetpackPickup,
	SplicerInterval,
	SplicerPickup,

	RacerSpeed
}
