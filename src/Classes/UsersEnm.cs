/*
 * Three user kinds with explicit values 1 to 3, so 0 matches no member.
 */
namespace Salary.Classes
{
    public enum UsersEnm
    {
        Admin = 1,
        Office = 2,
        User = 3
    }
}
