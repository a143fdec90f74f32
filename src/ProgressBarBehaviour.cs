/// <summary>
/// An enum that declares no named members, so only numeric values exist.
/// </summary>
public enum ProgressBarBehaviour
{
}
