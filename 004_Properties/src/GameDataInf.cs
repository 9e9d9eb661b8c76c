/// <summary>
/// Contract for showing a note panel given the source page, reason and optional extra data.
/// </summary>
public interface  GameDataInf
{
    void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data = "");
}
