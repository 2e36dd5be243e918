/*
 * Checks User.Verify against codes computed by Otp.NET's Totp from the same key bytes. It also
 * checks User's permission queries over rows placed directly in the context's Local collection.
 * The assembly attribute turns off parallel runs for all test classes, because these tests set
 * static members of User (UserDatabase, CurrentUser) that every test reads.
 */
using OtpNet;
using Salary;
using Salary.Classes;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Salary.Tests
{
    /// <summary>
    /// The session rules the sign-in rests on: the authenticator code check and the permission
    /// lookup of the signed-in user.
    /// </summary>
    public class UserTests
    {
        private const string Key = "4F2A9C0B17D3E8A65B10";

        [Fact]
        public void Verify_accepts_the_current_code_only()
        {
            // The secret is the UTF-8 bytes of the key string; Verify must derive the same bytes
            // for the current code to match.
            var code = new Totp(Encoding.UTF8.GetBytes(Key)).ComputeTotp();
            // Adding 500000 modulo 1000000 always changes the code and keeps it six digits: 123456
            // becomes 623456, and 987654 becomes 487654.
            var wrong = ((int.Parse(code) + 500000) % 1000000).ToString("D6");

            // The first value is the match and the second is whether the input was well formed, so
            // a wrong six-digit code gives (false, true).
            Assert.Equal((true, true), User.Verify(Key, code));
            Assert.Equal((false, true), User.Verify(Key, wrong));
            Assert.Equal((false, true), User.Verify("another key", code));
        }

        [Theory]
        [InlineData("12345")]
        [InlineData("1234567")]
        [InlineData("12a456")]
        [InlineData("")]
        public void Verify_refuses_input_that_is_not_six_digits(string input)
        {
            Assert.Equal((false, false), User.Verify(Key, input));
        }

        private static void SignIn(int userId, params (Actions Action, bool IsActive)[] permissions)
        {
            // A new context on every sign-in keeps permission rows from carrying over between
            // tests. Adding to Local puts the rows in place without a database query.
            User.UserDatabase = new DatabaseEntities();
            User.CurrentUser = new Users { pkId = userId };
            foreach (var permission in permissions)
                User.UserDatabase.PermissionOfUser.Local.Add(new PermissionOfUser { fkUserId = userId, fkPermission = (int)permission.Action, IsActive = permission.IsActive });
        }

        [Fact]
        public void GetPermission_needs_an_active_row_of_the_current_user()
        {
            SignIn(7, (Actions.AddSalary, true), (Actions.ShowSalary, false));
            // This active row belongs to user 8, so it must not grant anything to user 7.
            User.UserDatabase.PermissionOfUser.Local.Add(new PermissionOfUser { fkUserId = 8, fkPermission = (int)Actions.AddUser, IsActive = true });

            Assert.True(User.GetPermission(Actions.AddSalary));
            Assert.False(User.GetPermission(Actions.ShowSalary, false));
            Assert.False(User.GetPermission(Actions.AddUser, false));
        }

        [Fact]
        public void Letter_and_document_levels_are_the_highest_active_level()
        {
            SignIn(7, (Actions.ShowLetter1, true), (Actions.ShowLetter3, true), (Actions.ShowLetter5, false), (Actions.ShowDocuments2, true));

            // Letter levels 1 and 3 are active and 5 is inactive, so the level is 3; the only
            // active document level is 2.
            Assert.Equal(3, User.GetLetterPermissionLevel());
            Assert.Equal(2, User.GetDocumentPermissionLevel());
            // Level 3 is within the letter level and 4 is above it; document level 3 exceeds the
            // active 2.
            Assert.True(User.CheckPermissionOfShowingLetters(3));
            Assert.False(User.CheckPermissionOfShowingLetters(4, false));
            Assert.False(User.CheckPermissionOfShowingDocuments(3, false));
        }
    }
}
