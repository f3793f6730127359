/*
 * Contract for converting strings to and from their visible form.
 */
namespace beltatra.Common.UI
{
	public interface IStringListFilter
	{
		string ToVisibleForm(string str);
		string FromVisibleForm(string str);
	}
}
