/*
 * Lists five kinds of check: Integer, Double, Email, URL, Image.
 */
namespace NCommonLibrary
{
    public enum ValidationType
    {
        Integer,
        Double,
        Email,
        URL,
        Image
    }
}
