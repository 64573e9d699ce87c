/// <summary>
/// Names four ways, from None to PermaLocked, of carrying movement into a jump.
/// </summary>
public enum MovementTransferOnJump {
	None,
	InitTransfer,
	PermaTransfer,
	PermaLocked
}
