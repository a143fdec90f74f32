/// <summary>
/// An enum of five values; None is zero, the default.
/// </summary>
public enum MouseClickState
{
	None,
	LeftClick,
	RightClick,
	DoubleLeftClick,
	DoubleRightClick
}
