/*
 * Declares a component with one ISOTypeNo property, tagged ISOTypeList, whose Component attribute
 * and createUfebsComponentSerializer both name IsoTypeListSerializer.
 */
using obveza.Ufebs;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    [Component("ISOTypeList", typeof(IsoTypeListSerializer))]
    public class IsoTypeList : AUfebsComponent
    {
        public string ISOTypeNo { get; set; }

        public IsoTypeList() : base("ISOTypeList")
        {

        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new IsoTypeListSerializer(this);
        }
    }
}
