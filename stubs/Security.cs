// Stand-in for the Welririx platform's sign-in (Welririx.Core.AccessControl, Welririx.Core.Security).
// Users and the access ids each holds come from the settings: "User.NAME" = "ID ID ...";
// "CurrentUser" names the one signed in where no one has signed in by name.
using System;
using System.Collections.Generic;
using System.Linq;
using Welririx.Core.AccessControl;

namespace Welririx.Core.AccessControl
{
    public interface IAccessUser
    {
        string UserName { get; }
        bool HasAccess(int accessId);
    }
}

namespace Welririx.Core.Security
{
    public static class UserSecurityService
    {
        private static IAccessUser _currentUser;

        public static IAccessUser CurrentUser
        {
            get
            {
                if (_currentUser == null)
                {
                    SignIn(ServerApplication.Settings["CurrentUser"]);
                }
                return _currentUser;
            }
        }

        public static Result SignIn(string userName)
        {
            string accessIds = userName == null ? null : ServerApplication.Settings["User." + userName];
            if (accessIds == null)
            {
                return new Result(typeof(UserSecurityService), 1, ResultSeverity.Error, "No user " + userName + " in the settings.");
            }

            _currentUser = new AccessUser(userName, accessIds.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
            return Result.Success;
        }

        private class AccessUser : IAccessUser
        {
            private readonly HashSet<int> _accessIds;

            public AccessUser(string userName, IEnumerable<int> accessIds)
            {
                UserName = userName;
                _accessIds = new HashSet<int>(accessIds);
            }

            public string UserName { get; private set; }

            public bool HasAccess(int accessId)
            {
                return _accessIds.Contains(accessId);
            }
        }
    }
}
