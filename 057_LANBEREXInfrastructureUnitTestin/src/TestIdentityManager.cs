using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.Infrastructure.UnitTesting
{
    /// <summary>
    /// Caches one signed-in principal per test user so the profile service is called at most once
    /// for the user list.
    /// </summary>
    public class TestIdentityManager
    {
        private readonly IProfileService _profileService;
        private IDictionary<string, BDPrincipal> _principals = new Dictionary<string, BDPrincipal>();

        public TestIdentityManager()
        {
            // The profile service is resolved once per instance; the fixture shares a single
            // instance across the collection.
            _profileService = BaseUnitTest.GetService<IProfileService>("3.2.9/profile");
        }

        /// <summary>
        ///     Use this method to return one user at random
        /// </summary>
        /// <returns>User principal</returns>
        public BDPrincipal GetAnyUser()
        {
            return GetUser(null);
        }

        /// <summary>
        ///     Use this method to return a particular user identified by name
        /// </summary>
        /// <param name="name">user name</param>
        /// <returns>User principal</returns>
        public BDPrincipal GetUser(string name)
        {
            // Load the test users from the security service if we have not done so
            // already
            lock (_principals)
            {
                // Loading happens only while the cache is empty and inside the lock, so concurrent
                // first callers authenticate once.
                if (_principals.Count == 0)
                {
                    var users = new[] {"Admin"};


                    foreach (var user in users)
                    {
                        try
                        {
                            // The configured test password is tried first; any failure falls back
                            // to an empty password, and a failure there propagates.
                            var aggregate = _profileService.Authenticate(user, "<TEST_USER_PASSWORD>");
                            _principals[user] = new BDPrincipal(new BDIdentity(aggregate.User.User, aggregate.User.Groups, aggregate.User.Entitlements), aggregate.Token);
                        }
                        catch
                        {
                            var aggregate = _profileService.Authenticate(user, string.Empty);
                            _principals[user] = new BDPrincipal(new BDIdentity(aggregate.User.User, aggregate.User.Groups, aggregate.User.Entitlements), aggregate.Token);
                        }
                    }
                }
            }

            // Return the principal of the requested user, else return a principal
            // for a random user
            if (!string.IsNullOrEmpty(name))
            {
                // Throws KeyNotFoundException for a name not in the loaded user list.
                return _principals[name];
            }
            // Picks a cached principal at random; with only "Admin" loaded this always returns
            // that user.
            return _principals.Values.ToArray()[AccountingEntityMaker.RandomInt(_principals.Count)];
        }
    }
}
