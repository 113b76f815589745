using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using AlbeZo.WelteDor.Data;
using AlbeZo.WelteDor.Library.Collections;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Engine
{
    /// <summary>
    /// Singleton-style helper for enumerating processes and sorting them into DirectX, OpenGL and
    /// "other" candidate game processes.
    /// </summary>
    public class ProcessHelper
    {
        private ExceptionsDAO m_exceptionsDAO;
        private GamesDAO m_gamesDAO;
        /// <summary>
        /// Built eagerly on type load, so the DAOs are created before any caller touches Instance.
        /// </summary>
        private static readonly ProcessHelper instance = new ProcessHelper();

        public static ProcessHelper Instance
        {
            get{ return instance; }
        }

        #region Constructors

        /// <summary>
        /// Public constructor means other instances can exist besides Instance, each with its own
        /// DAOs.
        /// </summary>
        public ProcessHelper()
        {
            InitializeRequiredSystems();
        }

        #endregion

        #region Methods

        private void InitializeRequiredSystems()
        {
            m_exceptionsDAO = new ExceptionsDAO();
            m_gamesDAO = new GamesDAO();
        }

        /// <summary>
        /// Gets the current processes as a dictionary with the name and the id.
        /// </summary>
        /// <returns>The current processes as a dictionary with the name and the id.</returns>
        public SortedList GetCurrentProcessesNames()
        {
            // Snapshot of processes at call time; a process may exit before its fields are read.
            Process[] processCollection = Process.GetProcesses();
            SortedList pNames = new SortedList();

            // Two processes sharing a name keep one entry, with the id of the later one.
            foreach (Process p in processCollection)
                pNames[p.ProcessName] = p.Id;
            
            return pNames;
        }

        /// <summary>
        /// Determines whether [the checked process exists] [the process name].
        /// </summary>
        /// <param name="processName">Name of the process to check.</param>
        /// <returns>
        /// 	<c>true</c> if [process exists] [the process name]; otherwise, <c>false</c>.
        /// </returns>
        public bool DoesProcessExist(string processName)
        {
            bool isInList = false;
            Process[] processCollection = Process.GetProcesses();

            // Scans every process even after a match; the comparison is case-sensitive.
            foreach (Process p in processCollection)
                if (p.ProcessName == processName)
                    isInList = true;

            return isInList;
        }

        /// <summary>
        /// Gets the current processes ids.
        /// </summary>
        /// <returns>The current processes ids.</returns>
        public ArrayList GetCurrentProcessesIds()
        {
            Process[] processCollection = Process.GetProcesses();
            ArrayList pIds = new ArrayList();

            foreach (Process p in processCollection)
                pIds.Add(p.Id);

            return pIds;
        }

        /// <summary>
        /// Gets the process by id.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <returns></returns>
        public GameProcess GetProcessById(int processId)
        {
            // Returns null when any step fails, for example when the process has exited or its
            // main module cannot be read.
            GameProcess gp = new GameProcess();

            try
            {
            Process p = Process.GetProcessById(processId);
            gp.Id = processId;
            gp.Name = p.ProcessName;
            gp.StartTime = p.StartTime;
                gp.FullPath = p.MainModule.FileName;
            gp.Company = p.MainModule.FileVersionInfo.CompanyName;
            gp.InternalName = p.MainModule.FileVersionInfo.InternalName;
            gp.ProductName = p.MainModule.FileVersionInfo.ProductName;
            gp.Process = p; // Set the instance of the System.Diagnostics.Process
            gp.UserName = GetOwnerForProcess(processId);
            // Queries the process by id a second time; if that lookup fails, Modules is built from
            // null and the foreach throws, which the catch turns into a null result.
            gp.Modules = CreateGameModules(GetModulesForProcess(processId));
            }
            catch
            {
                return null;
            }

            return gp;
        }

        /// <summary>
        /// Creates the game module from the specified modules.
        /// </summary>
        /// <param name="modules">The modules in which to store in the new module.</param>
        /// <returns></returns>
        private GameProcessModulesCollection CreateGameModules(ProcessModuleCollection modules)
        {
            // Copies only the name and file name, so the result holds no live process handles.
            GameProcessModulesCollection m = new GameProcessModulesCollection();

            foreach (ProcessModule module in modules)
            {
                GameProcessModule mod = new GameProcessModule();
                mod.Name = module.ModuleName;
                mod.FileName = module.FileName;                
                m.Add(mod);
            }

            return m;
        }

        /// <summary>
        /// Gets the modules for process specified.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <returns></returns>
        private ProcessModuleCollection GetModulesForProcess(int processId)
        {
            // Null when the process is gone or its modules are not readable; callers must handle
            // null.
            try
            {
            using (Process p = Process.GetProcessById(processId))
                return p.Modules;
            }
            catch
            {
                return null;
            }                
        }

        /// <summary>
        /// Determines whether the process collection has a direct* module.
        /// </summary>
        /// <param name="modules">The collection of modules to look trough.</param>
        /// <returns>
        /// 	<c>true</c> if the process collection has a direct* module; otherwise, <c>false</c>.
        /// </returns>
        private bool ContainsDirectXModule(ProcessModuleCollection modules)
        {
            // inputFound is set but takes no part in the result.
            bool inputFound = false;
            bool videoFound = false;
            bool audioFound = false;

            if (modules != null)
            {
                foreach (ProcessModule pm in modules)
                {
                    // Checks are else-if, so one module counts for only one category, the first
                    // substring that matches.
                    if (pm.ModuleName.ToLower().Contains("d3d"))
                        videoFound = true;
                    else if (pm.ModuleName.ToLower().Contains("dinput"))
                        inputFound = true;
                    else if (pm.ModuleName.ToLower().Contains("dsound"))
                        audioFound = true;
                }
            }

            // A process counts only when it loads both a d3d and a dsound module.
            if (videoFound && audioFound)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gets the direct* processes that are not marked as exclusions.
        /// </summary>
        /// <returns></returns>
        public GameProcessCollection GetDirectXProcesses()
        {
            GameProcessCollection potentialGameProcessCollection = new GameProcessCollection();            
            // Exception names are read once per scan, not once per process.
            ArrayList exceptionNames = m_exceptionsDAO.GetExceptionNames();
            ArrayList processIds = GetCurrentProcessesIds();

            for (int i = 0; i < processIds.Count; i++)
            {
                if (ContainsDirectXModule(GetModulesForProcess((int)processIds[i])))
                {
                    // gp is null if the process exits between the module check and this lookup,
                    // and the process is then skipped.
                    GameProcess gp = GetProcessById((int)processIds[i]);
                    if (gp == null)
                        continue;

                    bool isPotentialGame = true;
                    // The flag ends true only when no non-empty exception name equals the process
                    // name, ignoring case; an empty exception list leaves it true, so the process
                    // is added.
                    foreach (object exception in exceptionNames)
                        if (exception != null && exception.ToString().Length > 0)
                            if (gp.Name.ToUpper() == exception.ToString().ToUpper())
                            {
                                isPotentialGame = false;
                                break;
                            }
                            else
                                isPotentialGame = true;
                        else
                            isPotentialGame = true;

                    if (isPotentialGame)
                        potentialGameProcessCollection.Add(gp);
                }
            }

            // Callers receive null instead of an empty collection.
            if (potentialGameProcessCollection.Count <= 0)
                return null;
            else
                return potentialGameProcessCollection;
        }

        /// <summary>
        /// Gets the other processes that are not marked as exclusions.
        /// </summary>
        /// <returns></returns>
        public GameProcessCollection GetOtherProcesses()
        {
            // Check to see if the user has enabled the other process watcher...
            SettingsDAO settingsDAO = new SettingsDAO();
            Setting setting = settingsDAO.Get();

            // A missing (null) setting is treated as disabled.
            if (setting.EnableOtherProcessWatcher.HasValue && setting.EnableOtherProcessWatcher.Value)
            {
                GameProcessCollection potentialGameProcessCollection = new GameProcessCollection();
                ArrayList processIds = GetCurrentProcessesIds();
                // Games already known to the database are skipped below, so this returns only
                // processes not yet matched to a game.
                GameCollection gameCollection = m_gamesDAO.GetGames();

                for (int i = 0; i < processIds.Count; i++)
                {
                    // Every running process is inspected, not only graphics-library users.
                    GameProcess gp = GetProcessById((int)processIds[i]);

                    bool isPotentialGame = false;
                    // Make sure the game is not already in the collection...
                    if (gp != null)
                    {
                        // Make sure the item isn't already in the collection...
                        if (!gameCollection.IsProcessInList(gp))
                            isPotentialGame = true;

                        if (isPotentialGame)
                        {
                            potentialGameProcessCollection.Add(gp);
                        }
                    }
                }

                if (potentialGameProcessCollection.Count <= 0)
                    return null;
                else
                    return potentialGameProcessCollection;
            }
            else
                return null;
        }

        /// <summary>
        /// Gets the open GL processes that are not marked as exclusions.
        /// </summary>
        /// <returns></returns>
        public GameProcessCollection GetOpenGLProcesses()
        {
            // Same filtering as the DirectX scan, with the OpenGL module test instead.
            GameProcessCollection potentialGameProcessCollection = new GameProcessCollection();
            ArrayList exceptionNames = m_exceptionsDAO.GetExceptionNames();
            ArrayList processIds = GetCurrentProcessesIds();

            for (int i = 0; i < processIds.Count; i++)
            {
                if (ContainsOpenGLModule(GetModulesForProcess((int)processIds[i])))
                {
                    GameProcess gp = GetProcessById((int)processIds[i]);
                    if (gp == null)
                        continue;

                    bool isPotentialGame = true;
                    // With an empty exception list the flag stays true and the process is added.
                    foreach (object exception in exceptionNames)
                        if (exception != null && exception.ToString().Length > 0)
                            if (gp.Name.ToUpper() == exception.ToString().ToUpper())
                            {
                                isPotentialGame = false;
                                break;
                            }
                            else
                                isPotentialGame = true;
                        else
                            isPotentialGame = true;

                    if (isPotentialGame)
                        potentialGameProcessCollection.Add(gp);
                }
            }

            if (potentialGameProcessCollection.Count <= 0)
                return null;
            else
                return potentialGameProcessCollection;
        }

        /// <summary>
        /// Determines whether the process collection has a GL module.
        /// </summary>
        /// <param name="modules">The collection of modules to look trough.</param>
        /// <returns>
        /// 	<c>true</c> if the process collection has a GL module; otherwise, <c>false</c>.
        /// </returns>
        private bool ContainsOpenGLModule(ProcessModuleCollection modules)
        {
            bool containsOpenGLModule = false;

            if (modules != null)
            {
                foreach (ProcessModule pm in modules)
                {
                    // Matches only the two module-name substrings listed here.
                    if (pm.ModuleName.ToLower().Contains("nvoglnt"))
                        containsOpenGLModule = true;
                    else if (pm.ModuleName.ToLower().Contains("nvoglv32"))
                        containsOpenGLModule = true;
                }
            }

            if (containsOpenGLModule)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gets the owner for the process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <returns></returns>
        public string GetOwnerForProcess(int? processId)
        {
            // ownerDomainName is filled but never returned.
            string ownerUserName = string.Empty;
            string ownerDomainName = string.Empty;

            try
            {
                // A null processId produces an empty id in the query, which finds no process, so
                // null is returned.
                ObjectQuery oq = new ObjectQuery("Select * from Win32_Process Where ProcessID = '" + processId + "'");

                ManagementObjectSearcher mos = new ManagementObjectSearcher(oq);

                // Null when WMI finds no such process; an empty string when the lookup throws or
                // no owner user comes back.
                if (mos.Get().Count == 0)
                    return null;

                foreach (ManagementObject mo in mos.Get())
                {
                    string[] proOwner = new string[2];
                    // GetOwner fills the array in place; element 0 receives the user name.
                    mo.InvokeMethod("GetOwner", proOwner);

                    ownerDomainName = (string)mo["Name"];
                    ownerUserName = proOwner[0];

                    if (ownerUserName == null)
                        ownerUserName = string.Empty;
                    
                    return ownerUserName;
                }
            }
            catch
            {
                return ownerUserName;
            }

            return ownerUserName;
        }

        /// <summary>
        /// Gets all game processes, including those thrown in the "others" category.
        /// </summary>
        /// <returns></returns>
        public GameProcessCollection GetAllGameProcesses()
        {
            // A process found by more than one scan appears more than once; order is DirectX,
            // OpenGL, then others.
            GameProcessCollection gameProcesses = new GameProcessCollection();

            GameProcessCollection directX = instance.GetDirectXProcesses();
            GameProcessCollection openGL = instance.GetOpenGLProcesses();
            GameProcessCollection others = instance.GetOtherProcesses();

            if (directX != null && directX.Count > 0)
                gameProcesses.AddRange(directX);

            if (openGL != null && openGL.Count > 0)
                gameProcesses.AddRange(openGL);

            if (others != null && others.Count > 0)
                gameProcesses.AddRange(others);

            return gameProcesses;
        }

        /// <summary>
        /// Kills the specified process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        public void KillProcess(int? processId)
        {
            // Throws when processId is null or no process has that id.
            Process p = Process.GetProcessById(processId.Value);
            p.Kill();
        }

        #endregion
    }
}
