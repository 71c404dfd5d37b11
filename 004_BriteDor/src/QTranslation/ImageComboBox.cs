namespace QTranslation
{
    class ImageComboBox
    {
    }
}
