/*
 * Tests the built program by making a password-protected SQLite file with two rows, running the
 * program on it with a connection string, then checking the file. The right password must leave a
 * plain database with the same rows. A missing argument, a wrong password or a malformed string
 * must leave the bytes unchanged, and every run must still exit with code zero.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class ProgramTests
{
    static object Sql(string connectionString, string sql)
    {
        using (var cnn = new SQLiteConnection(connectionString))
        {
            cnn.Open();
            return new SQLiteCommand(sql, cnn).ExecuteScalar();
        }
    }

    static string NewDatabase()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        Sql($"Data Source={path};Password=secret", "CREATE TABLE t(a, b); INSERT INTO t VALUES (1, 'one'), (2, 'two')");
        return path;
    }

    // Starts the built program as its user does; it must end quietly.
    static void Run(params string[] args)
    {
        using (var program = Process.Start("dotnet", args.Prepend(Path.Combine(AppContext.BaseDirectory, "CancelChapeDBPwd.dll"))))
        {
            program.WaitForExit();
            Assert.Equal(0, program.ExitCode);
        }
    }

    [Fact]
    public void RemovesThePasswordAndKeepsTheRows()
    {
        string path = NewDatabase();
        Run($"Data Source={path};Password=secret");
        // Only an unencrypted file starts with the plain SQLite header, so this shows the password
        // was removed.
        Assert.StartsWith("SQLite format 3", File.ReadAllText(path));
        Assert.Equal("1one,2two", Sql($"Data Source={path}", "SELECT group_concat(a || b) FROM t"));
    }

    [Fact]
    public void NoArgumentWrongPasswordOrBadStringLeaveTheDatabaseEncrypted()
    {
        string path = NewDatabase();
        byte[] before = File.ReadAllBytes(path);
        Run();
        Run($"Data Source={path};Password=wrong");
        // "Pooling" has no value, which makes this connection string malformed.
        Run($"Data Source={path};Password=secret;Pooling");
        Assert.Equal(before, File.ReadAllBytes(path));
        // SQLite returns count(*) as a 64-bit integer, so the expected value must be a long.
        Assert.Equal(2L, Sql($"Data Source={path};Password=secret", "SELECT count(*) FROM t"));
    }
}
