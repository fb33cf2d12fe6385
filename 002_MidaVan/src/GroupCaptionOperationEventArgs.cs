/*
 * Event data that pairs a group with caption text, which any handler can read or overwrite.
 */
namespace MidaVan;

public class GroupCaptionOperationEventArgs : GroupOperationEventArgs
{
    private string text;

    public GroupCaptionOperationEventArgs(IOutbarGroup Group, string Text) : base(Group) => text = Text;

    public string Text
    {
        get => text;
        // Stores null or empty values as given, with no checks.
        set => text = value;
    }
}
