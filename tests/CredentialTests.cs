/*
 * Checks that the login and the options survive a save followed by a load of Config, with the
 * password coming back exactly as typed. Each test runs inside a TestAccount scope. SaveAndLoad
 * fills one Config with fixed options and the given password, saves it with SaveCredential set to
 * true and returns a freshly loaded Config, so every assertion reads values that went through
 * storage and not the object that was saved.
 */
using Xunit;

namespace GSync.Tests
{
    public class CredentialTests
    {
        private static Config SaveAndLoad(string password)
        {
            Config config = new Config();
            config.Credential = new Credential();
            config.Credential.UserName = TestAccount.USER;
            config.Credential.Password = password;
            config.SaveCredential = true;
            config.MaxResults = 10;
            config.DefaultDeleteBeforeImport = true;
            config.save();
            return Config.load();
        }

        [Fact]
        public void RemembersTheLoginAndOptions()
        {
            using (new TestAccount())
            {
                Config loaded = SaveAndLoad("secret1");
                Assert.True(loaded.Credential.Setted);
                Assert.Equal(TestAccount.USER, loaded.Credential.UserName);
                Assert.Equal("secret1", loaded.Credential.Password);
                Assert.True(loaded.SaveCredential);
                Assert.Equal(10, loaded.MaxResults);
                Assert.True(loaded.DefaultDeleteBeforeImport);
                // Loading again reads the stored password, not one already decrypted in place.
                Assert.Equal("secret1", Config.load().Credential.Password);
            }
        }

        /// <summary>
        /// None of these passwords is eight characters long, the Blowfish block size, and the last
        /// one holds a non-ASCII letter; each must still come back exactly as it was given.
        /// </summary>
        [Theory]
        [InlineData("abcdef")]
        [InlineData("aZbZ9")]
        [InlineData("caffè12")]
        public void PasswordComesBackWhole(string password)
        {
            using (new TestAccount())
            {
                Assert.Equal(password, SaveAndLoad(password).Credential.Password);
            }
        }
    }
}
