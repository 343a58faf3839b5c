/*
 * Starts ruffle-core.exe from the launcher's own directory, adding default renderer,
 * config-directory and no-GUI flags unless the caller already supplied them, then appends every
 * caller argument re-quoted. A missing executable, a start failure or a quick non-zero exit is
 * reported in a message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
internal class RuffleLauncher
{
    [STAThread]
    private static void Main(string[] args)
    {
        var root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        var exe = Path.Combine(root, "ruffle-core.exe");
        if (!File.Exists(exe))
        {
            MessageBox.Show("找不到 ruffle-core.exe：" + exe, "Ruffle 启动器");
            return;
        }
        var hasGraphics = false;
        var hasConfig = false;
        var noGui = false;
        // Matches are exact and case-sensitive, so a form like "--graphics=vulkan" is not detected
        // and the dx12 default is still added.
        foreach (var arg in args)
        {
            if (arg == "-g" || arg == "--graphics")
            {
                hasGraphics = true;
            }
            if (arg == "--config")
            {
                hasConfig = true;
            }
            if (arg == "--no-gui")
            {
                noGui = true;
            }
        }
        var commandLine = "";
        if (!hasGraphics)
        {
            commandLine += "-g dx12 ";
        }
        if (!hasConfig)
        {
            commandLine += "--config \"" + Path.Combine(root, "config") + "\" ";
        }
        if (!noGui)
        {
            commandLine += "--no-gui ";
        }
        // Caller arguments come after the defaults, each wrapped so the child's parser sees it
        // unchanged.
        foreach (var arg in args)
        {
            commandLine += QuoteArgument(arg) + " ";
        }
        try
        {
            var psi = new ProcessStartInfo(exe, commandLine.Trim());
            psi.WorkingDirectory = root;
            psi.UseShellExecute = false;
            var p = Process.Start(psi);
            // Only an exit within three seconds is checked; a process still running then is left
            // alone while the launcher returns.
            if (p != null && p.WaitForExit(3000) && p.ExitCode != 0)
            {
                MessageBox.Show("Ruffle 启动失败，退出码 " + p.ExitCode, "Ruffle 启动器");
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("启动失败：" + ex.Message, "Ruffle 启动器");
        }
    }

    /// <summary>
    /// Backslashes are doubled only before a quote or the closing quote, e.g. a\"b becomes "a\\\"b"
    /// and C:\dir\ becomes "C:\dir\\".
    /// </summary>
    private static string QuoteArgument(string arg)
    {
        var sb = new StringBuilder("\"");
        var backslashes = 0;
        foreach (var ch in arg)
        {
            if (ch == '\\')
            {
                backslashes++;
                continue;
            }
            if (ch == '"')
            {
                sb.Append('\\', backslashes * 2 + 1);
            }
            else
            {
                sb.Append('\\', backslashes);
            }
            backslashes = 0;
            sb.Append(ch);
        }
        sb.Append('\\', backslashes * 2);
        sb.Append('"');
        return sb.ToString();
    }
}
