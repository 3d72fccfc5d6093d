/*
 * Five feedback kinds, numbered 0 to 4 in the declared order.
 */
namespace LorroMex.GameHelper
{
    public enum EFmFeedbackType
    {
        BadResult,
        BestResult,
        Encourage,
        PersonalBestResult,
        RelativeSuccess
    }
}
