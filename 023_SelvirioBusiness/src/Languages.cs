/*
 * Three languages with explicit values; HR_CHS and HR_ENG alias Chs and En, so ToString may print
 * either name.
 */
namespace Selvirio.Business
{    
    public enum Languages : int
    {
        Chs = 1,
        Cht = 2,
        En = 3,
        HR_CHS = Chs,
        HR_ENG = En
    }
}
