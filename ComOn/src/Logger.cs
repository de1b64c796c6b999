/*
 * Writes one HTML log file in the user's Personal folder, in a subfolder created on demand. Init
 * creates the file and writes the page header with the assembly version, date and time. Log,
 * Warning and Error then each append one line, and UnInit closes the page and the stream. All
 * methods share one static writer, so Init must run before any other call and UnInit must run
 * last.
 */
using System;
using System.Reflection;
using System.IO;
namespace ComOn
{

  class Logger
  {
    private static StreamWriter _writer;

    public static void Init()
    {
      // CreateDirectory does nothing when the folder already exists, so repeated runs reuse it.
      Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\RentavanLogs");
      string fileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\RentavanLogs\\ComOn.html";
      // This StreamWriter constructor overwrites an existing file, so each run leaves only its own
      // log.
      _writer = new StreamWriter(fileName);
      _writer.WriteLine( "<html>" );
	    _writer.WriteLine( "\t<head>");
	    _writer.WriteLine( "\t\t<title>ComOn Result</title>");
	    _writer.WriteLine( "\t</head>");
	    _writer.WriteLine( "\t<body>");
      _writer.WriteLine( "\t\t<hr>");
      _writer.WriteLine( "\t\tProgram Start version " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "<br>");
	    _writer.WriteLine( "\t\tDate: " + DateTime.Now.ToShortDateString() + "<br>");
	    _writer.WriteLine( "\t\tTime: " + DateTime.Now.ToShortTimeString() + "<br><br>");
	    _writer.WriteLine( "\t\t<a href=\"http://www.lanrirel.example/\">Lanrirel Website</a><br>");
	    _writer.WriteLine( "\t\t<a href=\"http://www.lanrirel.example/forum\">Lanrirel Forum</a><br><br>");
      _writer.WriteLine( "\t\tBEGIN<hr>");
	    
    }
    public static void UnInit()
    {
	    _writer.WriteLine("\t<hr>END");
	    _writer.WriteLine("\t</body>");
	    _writer.WriteLine("</html>");
      // Closing flushes buffered lines; if UnInit is skipped, the end of the log may never reach
      // the file.
      _writer.Close();
    }

    public static void Log(String s)
    {
      // The message is inserted without HTML escaping, so markup in s is rendered by the browser.
      _writer.WriteLine("Log    : " + s + "<br>");
    }
    
    public static void Warning(String s)
    {
      _writer.WriteLine("<font color=\"blue\">Warning: " + s + "</font><br>");
    }
    
    public static void Error(String s)
    {
      _writer.WriteLine("<font color=\"red\">Error  : " + s + "</font><br>");
    }
	}
}
