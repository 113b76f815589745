/*
 * Sets up the local SQL Express instance for the game: a shared instance attaches the WelteDor
 * data and log files from the startup directory, starts the SQL Express Windows service, and
 * reports whether that service is running.
 */
using System.Data.SqlClient;
using System.ServiceProcess;
namespace AlbeZo.WelteDor.Engine.Managers
{
    public class DatabaseManager
    {
        private static readonly DatabaseManager instance = new DatabaseManager();

        public static DatabaseManager Instance
        {
            get{ return instance; }
        }

        /// <summary>
        /// Installs the WelteDor database in the sql server.
        /// </summary>
        public void Install()
        {
            SqlCommand s = null;
            SqlConnection sqlCon = null;

            try
            {
                // Connects to the master catalog of the local SQLExpress instance with Windows
                // authentication, since the attach procedure runs there before the WelteDor
                // database exists.
                string cs = "Persist Security Info=False;Integrated Security=SSPI;Initial Catalog=master;Data Source=.\\SQLExpress";

                sqlCon = new SqlConnection(cs);

                string query = "EXEC sp_attach_db @dbname, @filename1, @filename2";

                s = new SqlCommand(query, sqlCon);
                s.CommandType = System.Data.CommandType.Text;
                s.Parameters.AddWithValue("@dbname", "WelteDor");
                // Both file paths are built from the application's startup directory, so the .mdf
                // and log files must sit beside the executable.
                s.Parameters.AddWithValue("@filename1", System.Windows.Forms.Application.StartupPath + "\\WelteDor.mdf");
                s.Parameters.AddWithValue("@filename2", System.Windows.Forms.Application.StartupPath + "\\WelteDor_log.LDF");

                sqlCon.Open();

                s.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                //Database already exists (error 1801); any other failure reaches the caller
                if (e.Number != 1801)
                    throw;
            }
            finally
            {
                // Either object may still be null if an earlier step threw; the command is
                // disposed before the connection it uses.
                if (s != null)
                    s.Dispose();

                if (sqlCon != null)
                    sqlCon.Dispose();
            }
        }

        public void StartService()
        {
            try
            {
                ServiceController c = new ServiceController();
                c.ServiceName = "MSSQL$SQLEXPRESS";
                // Any exception from Start is swallowed, so callers learn the outcome only through
                // GetServiceStatus.
                c.Start();
            }
            catch { }
        }

        public bool GetServiceStatus()
        {
            try
            {
                ServiceController c = new ServiceController();
                c.ServiceName = "MSSQL$SQLEXPRESS";
                
                // Only Running counts; states such as StartPending or Stopped, and any exception
                // while reading the status, give false.
                if (c.Status == ServiceControllerStatus.Running)
                    return true;

                return false;
            }
            catch 
            {
                return false;
            }
        }
    }
}
