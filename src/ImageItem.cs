namespace Framework.UIComponent
{
    /// <summary>
    /// The image attributes of a combo box item, kept apart from its control attributes.
    /// </summary>
    internal class ImageItem
    {
    }
}
