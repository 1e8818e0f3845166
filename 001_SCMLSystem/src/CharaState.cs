/// <summary>
/// None is 0, movement states count up from 1 to 9, and Die and the warp states are negative, from
/// -1 to -4.
/// </summary>
public enum CharaState{
	None = 0,
	Idle,
	AirDash,
	Fall,
	StartJump,
	Jump,
	Roll,
	Run,
	Dash,
	Jetpack,
	WarpIn = -3,
	WarpOut = -4,
	WarpZone = -2,
	Die = -1
};
