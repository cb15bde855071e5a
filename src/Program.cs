/*
 * Builds and runs a generic host for the Worker background service, adding systemd integration on
 * Linux or Windows service integration on Windows.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using TSconnector;

internal class Program
{
    private static void Main(string[] args)
    {
        var builder = Host.CreateApplicationBuilder(args);

        if (OperatingSystem.IsLinux())
        {
            builder.Services.AddSystemd();
        }
        else if (OperatingSystem.IsWindows())
        {
            builder.Services.AddWindowsService();
        }

        builder.Services.AddHostedService<Worker>();

        var host = builder.Build();
        // Run blocks until the host shuts down.
        host.Run();
    }
}
