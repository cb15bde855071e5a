/*
 * Each test writes an extensions file, seeds restriction_items through RunWorker, starts a host
 * whose only hosted service is the Worker and waits for the log. It then checks the file, the rows
 * left pending and the log text. PBX_EXTENSIONS points PhoneSystem at the test's file, and the
 * connection string comes from the same configuration the Worker reads.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Npgsql;
using Xunit;

namespace TSconnector.Tests
{
    /// <summary>
    /// Runs the Worker in a host, as Program does, against the PostgreSQL that .ci/run starts and a
    /// stand-in PBX extensions file.
    /// </summary>
    public class WorkerTests
    {
        private readonly string m_extensions = Path.GetTempFileName();
        private readonly string m_log = Path.Combine(AppContext.BaseDirectory, "TS_restrictions.log");

        [Fact]
        public async Task CarriesOutPendingRequests()
        {
            // 101 starts False and 102 True; the disable request for 101 is expected to turn it
            // True and the allow request for 102 to turn it False.
            File.WriteAllLines(m_extensions, new[] { "101 False", "102 True" });

            (int[] ids, string conn) = await RunWorker(("101", true), ("102", false));

            Assert.Equal(new[] { "101 True", "102 False" }, File.ReadAllLines(m_extensions));
            Assert.Equal("", await Pending(conn));
            string log = File.ReadAllText(m_log);
            Assert.Contains($"request {ids[0]}, extension 101: outside calls disabled", log);
            Assert.Contains($"request {ids[1]}, extension 102: outside calls allowed", log);
        }

        [Fact]
        public async Task UnknownExtensionStaysPendingAndOthersRun()
        {
            // 999 has no line in the file, so GetDNByNumber finds nothing; as the older request it
            // runs first, and 101 must still be carried out after its failure.
            File.WriteAllLines(m_extensions, new[] { "101 False" });

            (int[] ids, string conn) = await RunWorker(("999", true), ("101", true));

            Assert.Equal(new[] { "101 True" }, File.ReadAllLines(m_extensions));
            Assert.Equal(ids[0].ToString(), await Pending(conn));
            Assert.Contains($"request {ids[0]}, extension 999: failed", File.ReadAllText(m_log));
        }

        /// <summary>
        /// Replaces the table's rows with these requests, oldest first, and runs the Worker until
        /// each has its log line.
        /// </summary>
        private async Task<(int[], string)> RunWorker(params (string extension, bool disable)[] requests)
        {
            Environment.SetEnvironmentVariable("PBX_EXTENSIONS", m_extensions);
            // Deleting the log keeps the wait loop and the assertions from matching lines of an
            // earlier run.
            File.Delete(m_log);
            HostApplicationBuilder builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { ContentRootPath = AppContext.BaseDirectory });
            builder.Services.AddHostedService<Worker>();
            using IHost host = builder.Build();
            string conn = builder.Configuration.GetConnectionString("TSconnector");

            await using NpgsqlDataSource db = NpgsqlDataSource.Create(conn);
            await db.CreateCommand("DELETE FROM restriction_items").ExecuteNonQueryAsync();
            int[] ids = new int[requests.Length];
            for (int i = 0; i < requests.Length; i++)
            {
                await using NpgsqlCommand insert = db.CreateCommand("INSERT INTO restriction_items (request_date, extension, disable_external) VALUES (@date, @extension, @disable) RETURNING id");
                // With two requests, i = 0 gets now minus 2 minutes and i = 1 now minus 1, so the
                // Worker's request_date order is the array order.
                insert.Parameters.AddWithValue("date", DateTime.Now.AddMinutes(i - requests.Length));
                insert.Parameters.AddWithValue("extension", requests[i].extension);
                insert.Parameters.AddWithValue("disable", requests[i].disable);
                ids[i] = (int)await insert.ExecuteScalarAsync();
            }

            await host.StartAsync();
            // Polls at most 100 times 100 ms, about 10 s, and ends without error on timeout so the
            // assertions report it; the comma after the id keeps request 1 from matching request
            // 12.
            for (int wait = 0; wait < 100 && !ids.All(id => File.Exists(m_log) && File.ReadAllText(m_log).Contains($"request {id},")); wait++)
            {
                await Task.Delay(100);
            }
            await host.StopAsync();
            return (ids, conn);
        }

        /// <summary>
        /// The ids of the rows with no execution_date, comma-separated.
        /// </summary>
        private static async Task<object> Pending(string conn)
        {
            await using NpgsqlDataSource db = NpgsqlDataSource.Create(conn);
            // string_agg over no rows is NULL, so coalesce turns that into the empty string the
            // tests compare against.
            return await db.CreateCommand("SELECT coalesce(string_agg(id::text, ','), '') FROM restriction_items WHERE execution_date IS NULL").ExecuteScalarAsync();
        }
    }
}
