/*
 * Sets the PBX connection settings from configuration once, then repeats passes until the host
 * stops, pausing between them. A pass opens its own PostgreSQL connection, loads the
 * restriction_items rows with no execution_date, oldest request first, and for each calls
 * Exts.ChangeInternal, stamps execution_date and logs the result. An exception in one item is
 * logged and skipped, while one raised outside the item loop ends that pass and is logged.
 */
using System;
using System.Collections.Generic;
using Npgsql;
using TCX.Configuration;

namespace TSconnector
{
    /// <summary>
    /// Each poll interval, carries out the pending rows of restriction_items on the PBX, marks them
    /// executed and writes a line for each to TS_restrictions.log.
    /// </summary>
    public class Worker : BackgroundService
    {
        private readonly IConfiguration m_config;

        public Worker(IConfiguration config)
        {
            m_config = config;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            // These are static PhoneSystem properties, so they are process-wide and set before any
            // pass.
            PhoneSystem.CfgServerHost = m_config["Pbx:Host"];
            PhoneSystem.CfgServerPort = m_config.GetValue<int>("Pbx:Port");
            PhoneSystem.CfgServerUser = m_config["Pbx:User"];
            PhoneSystem.CfgServerPassword = m_config["Pbx:Password"];

            while (!stoppingToken.IsCancellationRequested)
            {
                // The when filter lets exceptions raised while stopping escape instead of being
                // logged as a failed pass.
                try
                {
                    await RunPass(stoppingToken);
                }
                catch (Exception ex) when (!stoppingToken.IsCancellationRequested)
                {
                    LogWriter.LogWrite($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} pass failed: {ex.Message}");
                }
                // The wait follows each pass, so the first pass runs at once; the interval is
                // reread every time, and a missing key gives 0 and no pause.
                await Task.Delay(TimeSpan.FromSeconds(m_config.GetValue<int>("PollIntervalSeconds")), stoppingToken);
            }
        }

        /// <summary>
        /// A failed request is logged and stays pending; the others still run.
        /// </summary>
        private async Task RunPass(CancellationToken token)
        {
            await using NpgsqlConnection conn = new NpgsqlConnection(m_config.GetConnectionString("TSconnector"));
            await conn.OpenAsync(token);

            // All rows are buffered and the reader closed before any update, since one Npgsql
            // connection can't run a second command while a reader is open.
            List<RestrictionItems> items = new List<RestrictionItems>();
            await using (NpgsqlCommand select = new NpgsqlCommand("SELECT id, request_date, extension, disable_external FROM restriction_items WHERE execution_date IS NULL ORDER BY request_date", conn))
            await using (NpgsqlDataReader reader = await select.ExecuteReaderAsync(token))
            {
                while (await reader.ReadAsync(token))
                {
                    RestrictionItems item = new RestrictionItems();
                    // Ordinals follow the SELECT list; a NULL in any column throws here and fails
                    // the whole pass before any item runs.
                    item.id = reader.GetInt32(0);
                    item.request_date = reader.GetDateTime(1);
                    item.extension = reader.GetString(2);
                    item.disable_external = reader.GetBoolean(3);
                    items.Add(item);
                }
            }

            foreach (RestrictionItems item in items)
            {
                string request = $"request {item.id}, extension {item.extension}";
                try
                {
                    // The PBX change comes before the row update, so if the update throws, the
                    // change stands but the row stays pending and is tried again next pass. For
                    // example, disable_external true passes false.
                    new Exts().ChangeInternal(item.extension, !item.disable_external);
                    item.execution_date = DateTime.Now;
                    await using NpgsqlCommand update = new NpgsqlCommand("UPDATE restriction_items SET execution_date = @execution_date WHERE id = @id", conn);
                    update.Parameters.AddWithValue("execution_date", item.execution_date);
                    update.Parameters.AddWithValue("id", item.id);
                    await update.ExecuteNonQueryAsync(token);
                    LogWriter.LogWrite($"{item.execution_date:yyyy-MM-dd HH:mm:ss} {request}: outside calls {(item.disable_external ? "disabled" : "allowed")}");
                }
                catch (Exception ex)
                {
                    LogWriter.LogWrite($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {request}: failed, {ex.Message}");
                }
            }
        }
    }
}
