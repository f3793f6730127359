/*
 * Contract for inputs that can take focus and report invalid values.
 */
namespace beltatra.Common.UI
{
    public interface IAuditable
    {
        void SetFocus();

        bool IsValueInvalid { get; }
    }
}
