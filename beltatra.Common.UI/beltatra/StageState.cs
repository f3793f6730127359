/*
 * Four stage states with explicit values 0 to 3: active, passed, skipped and failed.
 */
namespace beltatra
{
    public enum StageState
    {
        Active = 0,
        Passed = 1,
        Skipped = 2,
        Failed = 3,
    }
}
