/// <summary>
/// System roles of an EZGUI_Button; NULL is a plain button that the panel handles itself.
/// </summary>
public enum ButtonIDs
{
	NULL,
}
