/// <summary>
/// Lists five movement states, from Idle through Jumping, numbered 0 to 4.
/// </summary>
public enum CharacterState
{
	Idle = 0,
	Walking = 1,
	Trotting = 2,
	Running = 3,
	Jumping = 4
}
