/*
 * Declares three named kinds of field list.
 */
namespace obveza.Ufebs
{
    public enum FieldListType { AccDocAddInfo, EDReestrFieldList, EDFieldList }
}
