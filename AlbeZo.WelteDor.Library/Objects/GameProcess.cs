/*
 * GameProcess pairs a live Process object with identity strings (path, company, internal and
 * product names, user), a start time and a collection of loaded modules. Game's first constructor
 * reads Name, InternalName, ProductName, Company and FullPath from it.
 */
using System;
using System.Diagnostics;
using AlbeZo.WelteDor.Library.Collections;

namespace AlbeZo.WelteDor.Library.Objects
{
	// Holds all of the data necessary to rate a process after it's been closed.
	public class GameProcess
	{
		/// <summary>
		/// This is nullable and is never set in this class.
		/// </summary>
		protected int? id;
		protected string name;
		protected string fullPath;
		protected string company;
		protected string internalName;
		protected string productName;
		protected string username;
		protected DateTime? startTime;
		/// <summary>
		/// Game reads none of the Process object; it copies only the string properties.
		/// </summary>
		protected Process process;
		protected GameProcessModulesCollection modules;

		public GameProcess()
		{
			// The modules collection starts empty, so Modules is never null unless a caller
			// assigns null.
			modules = new GameProcessModulesCollection();
		}

		public int? Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public DateTime? StartTime
		{
			get
			{
				return startTime;
			}
			set
			{
				startTime = value;
			}
		}

		public GameProcessModulesCollection Modules
		{
			get
			{
				return modules;
			}
			set
			{
				modules = value;
			}
		}

		public string FullPath
		{
			get
			{
				return fullPath;
			}
			set
			{
				fullPath = value;
			}
		}

		public Process Process
		{
			get
			{
				return process;
			}
			set
			{
				process = value;
			}
		}


		public string Company
		{
			get
			{
				return company;
			}
			set
			{
				company = value;
			}
		}

		public string InternalName
		{
			get
			{
				return internalName;
			}
			set
			{
				internalName = value;
			}
		}

		public string ProductName
		{
			get
			{
				return productName;
			}
			set
			{
				productName = value;
			}
		}

		public string UserName
		{
			get
			{
				return username;
			}
			set
			{
				username = value;
			}
		}
	}
}
