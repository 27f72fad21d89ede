/// <summary>
/// The possible outcomes of a dialog: yes, no, rated, remind, declined or closed.
/// </summary>
public enum AndroidDialogResult
{
    YES, NO, RATED, REMIND, DECLINED, CLOSED
}
