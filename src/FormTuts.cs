/// <summary>
/// Adds nothing of its own. Open and Close come from FormBase.
/// </summary>
public class FormTuts : FormBase
{
}
