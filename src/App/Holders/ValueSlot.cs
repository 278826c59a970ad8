namespace App.Holders
{
    /// <summary>
    /// The element type of DescriptorArrayHolder.Items; nothing in this source reads its members.
    /// </summary>
    internal sealed class ValueSlot
    {
    }
}
