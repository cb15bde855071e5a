/*
 * Appends one line per call to TS_restrictions.log in the running assembly's directory. The path
 * is built for Windows or Linux, and any failure is printed to the console instead of being
 * thrown.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace TSconnector
{
    public static class LogWriter
    {
        private static string m_exePath = string.Empty;

        public static void LogWrite(string logMessage)
        {
          
            // The directory is recomputed on every call and stored in the shared static field.
            m_exePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string filePath = "";
            // On any other platform filePath stays empty, so the FileStream constructor throws and
            // the catch prints the exception.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                filePath = m_exePath + "\\TS_restrictions.log";
            }
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                filePath = m_exePath + "/TS_restrictions.log";
            }
             
           
            try
            {
                FileStream fs = new FileStream(filePath, FileMode.Append);
                // Disposing the StreamWriter also closes the FileStream, which releases the file
                // for the next call.
                using (StreamWriter log = new StreamWriter(fs))
                {
                    WriteLine(logMessage, log);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        private static void WriteLine(string logMessage, TextWriter txtWriter = null)
        {
            try
            {
                txtWriter.WriteLine("{0}", logMessage);
            }
            catch (Exception e)
            {
                txtWriter.Write(e.Message);
            }
        }
    }
}
