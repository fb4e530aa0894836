/*
 * Keeps the connection string passed to its constructor in the private field dbString; nothing
 * else is stored.
 */
namespace LanraRel.Reports
{
    using System.Data.SqlClient;
    using CalvaTia;
    using CalvaTia.Data;
    using LanraRel;

    public class Logo
    {
        public Logo(string ConnectionString)
        {
            dbString = ConnectionString;
        }

        private string dbString;

        public void LoadInfo()
        {
        }
    }
}
