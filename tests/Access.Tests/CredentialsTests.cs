/*
 * Checks the static Credentials validators: an empty user name or password is refused and a
 * non-empty one accepted, a null user name throws ArgumentNullException, and a new password passes
 * only when it is non-empty and matches its confirmation exactly.
 */
using System;
using Ixrano.Sdp.Access.User;
using Xunit;

namespace Access.Tests
{
    /// <summary>The input checks behind the OK buttons of the login and change-password dialogs.</summary>
    public class CredentialsTests
    {
        [Fact]
        public void UserNameNeedsAtLeastOneCharacter()
        {
            Assert.True(Credentials.IsValidUserName("jdoe"));
            Assert.False(Credentials.IsValidUserName(""));
            Assert.Throws<ArgumentNullException>(() => Credentials.IsValidUserName(null));
        }

        [Fact]
        public void PasswordNeedsAtLeastOneCharacter()
        {
            Assert.True(Credentials.IsValidPassword("7"));
            Assert.False(Credentials.IsValidPassword(""));
        }

        [Fact]
        public void NewPasswordMustNotBeEmpty()
        {
            Assert.False(Credentials.IsValidNewPasswords("", ""));
        }

        [Fact]
        public void NewPasswordMustEqualItsConfirmationExactly()
        {
            Assert.True(Credentials.IsValidNewPasswords("Secret1", "Secret1"));
            // A difference in case alone fails, so the match is case-sensitive; the next line
            // shows that a confirmation longer than the password also fails.
            Assert.False(Credentials.IsValidNewPasswords("Secret1", "secret1"));
            Assert.False(Credentials.IsValidNewPasswords("Secret1", "Secret12"));
        }
    }
}
