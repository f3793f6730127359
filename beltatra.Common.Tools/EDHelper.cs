/*
 * Picks the logic-control helper for a document's runtime type. Any other type, or null, yields
 * null, so callers must check the result.
 */
using syvelio.Ufebs;
using obveza.Ufebs;

namespace beltatra.Common.Tools
{
    public static class EDHelper
    {
        public static LogicControlHelper Create(ED ed)
        {
			switch (ed)
			{
				case ED504 ed504:
					return new ED504Helper(ed504);
				case ED506 ed506:
					return new ED506Helper(ed506);
				case ED509 ed509:
					return new ED509Helper(ed509);
				case ED513 ed513:
					return new ED513Helper(ed513);
				case ED514 ed514:
					return new ED514Helper(ed514);
				default:
					return null;
			}
		}
    }
}
