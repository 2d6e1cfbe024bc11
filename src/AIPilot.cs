/// <summary>
/// The component on computer planes; the plane's party is read through it.
/// </summary>
public class AIPilot : Targetable
{
}
