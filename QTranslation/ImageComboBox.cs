/*
 * Declares ImageComboBox, an empty class with no members.
 */
namespace QTranslation
{
    class ImageComboBox
    {
    }
}
