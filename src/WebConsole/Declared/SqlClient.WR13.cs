// WR-13: the scanning queue pages (159 Default.2.aspx.cs, ScanningQueueActions.2.aspx.cs) run the product's stored procedures
// through SQL Server's own provider (System.Data.SqlClient), which can't reach MariaDB. Their commands and data adapter are
// the SQL Server stand-in's (stubs/SqlServer), on the connection LS.General.LogLsSQLReadinFile opens as LS.DB does; the
// SqlParameters they add stay SQL Server's (the stand-in's command copies each into a MariaDB parameter).
global using SqlCommand = Miletra.SqlServer.SqlServerCommand;
global using SqlDataAdapter = Miletra.SqlServer.SqlServerDataAdapter;
