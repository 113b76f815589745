using System;
using System.Collections;
using System.DirectoryServices;

namespace AlbeZo.WelteDor.Engine.Tools {
	/// <summary>
	/// Provides the means to grab a users system information.
	/// </summary>
	public static class Users {
		/// <summary>
		/// These entries are matched as case-insensitive substrings, so "SUPPORT_" excludes every
		/// account whose name contains it.
		/// </summary>
		private static string[] InvalidUsers = "ASPNET,RemoteAssistance,HelpAssistant,SUPPORT_,Guest".Split(',');

		/// <summary>
		/// Return a string collection of all usernames on the server/machine.
		/// </summary>
		public static string[] GetUsersList() {
			string machinename = Environment.MachineName;
			string path = "WinNT://" + machinename;
			ArrayList users = new ArrayList();
			DirectoryEntry localDir = new DirectoryEntry(path);

			foreach(DirectoryEntry childEntry in localDir.Children) {
				if(childEntry.SchemaClassName.CompareTo("User") == 0)
					users.Add(childEntry.Properties["Name"].Value);
			}

			// The loop runs over a copy because removing from the ArrayList while enumerating it
			// would throw.
			object[] userArray = users.ToArray();
			foreach(object user in userArray) {
				foreach(string invalidUser in Users.InvalidUsers) {
					if(((string)user).ToLower().Contains(invalidUser.ToLower()))
						users.Remove(user);
				}
			}
			// SYSTEM is added after filtering, so it is always in the list.
			users.Add("SYSTEM");

			return (string[])users.ToArray(typeof(string));
		}
	}
}
