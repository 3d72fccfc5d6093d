/*
 * Drives the log viewer end to end against a real SMTP server. LocalSmtpServer is an xUnit class
 * fixture, so one aiosmtpd process and one maildir serve every test in LogfileViewTest. Each test
 * calls NewLog first, opens the view with ShowLogfile, and then taps buttons and advances frames.
 * Results are read from the scene dump, the maildir, the file system and captured standard error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LorroMex.Helper;
using LorroMex.PlatformHelper;
using LorroMex.Web.Mail;
using UnityEngine;
using Xunit;

/// <summary>
/// The SMTP server that the log is mailed through: Debian's python3-aiosmtpd on the host and port
/// that WebSettings names, storing mails in a fresh maildir, stopped when the test class is done.
/// </summary>
public sealed class LocalSmtpServer : IDisposable
{
    /// <summary>
    /// The GUID gives each fixture run its own maildir, so no mail from an earlier run is counted.
    /// </summary>
    public readonly string Maildir = Path.Combine(Path.GetTempPath(), "platformhelper-mail-" + Guid.NewGuid());
    private readonly Process server;

    public LocalSmtpServer()
    {
        var address = MobErrCred.gr();
        // The value is used as aiosmtpd's -l listen address and is split at ':' below.
        // Process.Start returns at once, so the loop waits until the port accepts connections.
        server = Process.Start("/usr/bin/python3", $"-m aiosmtpd -n -l {address} -c aiosmtpd.handlers.Mailbox {Maildir}");
        var hostPort = address.Split(':');
        // The loop makes up to 50 tries 200 ms apart, about 10 seconds in all. It also stops if
        // the process has exited, and in either case the constructor returns without an error.
        for (int i = 0; i < 50 && !server.HasExited; i++)
        {
            try
            {
                using (new TcpClient(hostPort[0], int.Parse(hostPort[1])))
                    return;
            }
            catch (SocketException)
            {
                Thread.Sleep(200);
            }
        }
    }

    public void Dispose()
    {
        // Waiting for the exit before deleting keeps the process from writing into the maildir
        // while it is being removed.
        server.Kill();
        server.WaitForExit();
        if (Directory.Exists(Maildir))
            Directory.Delete(Maildir, true);
    }
}

public class LogfileViewTest : IClassFixture<LocalSmtpServer>
{
    private readonly LocalSmtpServer smtp;

    public LogfileViewTest(LocalSmtpServer smtp) => this.smtp = smtp;

    private static string NewLog(string text)
    {
        StandIn.Clear();
        // A fresh GUID path keeps the tests apart. With null text no file is written, which sets
        // up the missing-log case.
        FmLogging.LogfilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
        if (text != null)
            File.WriteAllText(FmLogging.LogfilePath, text);
        return FmLogging.LogfilePath;
    }

    private static void TapIn(string screen, string button)
    {
        // The button is searched for only below the named screen's root, and one frame runs before
        // the caller checks anything.
        StandIn.Tap(FmGameObject.FindInChildren(GameObject.Find(screen), button));
        StandIn.Frame();
    }

    [Fact]
    public void SendMailsTheLogThroughTheLocalServerAfterYes()
    {
        var line = "Fehler " + Guid.NewGuid();
        NewLog(line);
        var inbox = Path.Combine(smtp.Maildir, "new");
        Func<string[]> mails = () => Directory.Exists(inbox) ? Directory.GetFiles(inbox) : new string[0];
        // The maildir is shared across the class, so only mails beyond this snapshot belong to
        // this test.
        var before = mails();

        FmNguiLogfileView.ShowLogfile();
        StandIn.Frame();
        TapIn("LogfileViewComplete", "ButtonSend");
        Assert.Contains("Soll die Logdatei", StandIn.Dump());
        TapIn("YesNoMsgBoxComplete", "ButtonNo");
        Assert.Equal(before, mails());

        TapIn("LogfileViewComplete", "ButtonSend");
        TapIn("YesNoMsgBoxComplete", "ButtonYes");
        var sent = mails().Except(before).ToArray();
        Assert.Single(sent);
        var mail = File.ReadAllText(sent[0]);
        Assert.Contains("Content-Disposition: attachment", mail);
        // The file holds just this line, so its Base64 starts aligned with the attachment's. The
        // line is 43 bytes, which gives 60 Base64 characters, fewer than the 76 at which MIME
        // wraps lines.
        Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes(line)), mail);
        Assert.Contains("Die Logdatei wurde gesendet", StandIn.Dump());

        TapIn("MsgBoxComplete", "ButtonOk");
        Assert.Equal("", StandIn.Dump());
    }

    [Fact]
    public void MissingLogShowsMessageAndNoView()
    {
        NewLog(null);
        var error = new StringWriter();
        var old = Console.Error;
        // The finally block restores standard error even if ShowLogfile throws.
        Console.SetError(error);
        try
        {
            FmNguiLogfileView.ShowLogfile();
        }
        finally
        {
            Console.SetError(old);
        }
        Assert.Contains("Es wurde keine Logdatei gefunden", error.ToString());
        Assert.Equal("", StandIn.Dump());
    }

    [Fact]
    public void ViewHoldsLast10000CharactersAndDeleteRemovesFileAndView()
    {
        // The text is 15000 characters, and the view keeps the last 10000, which are all the 'b's,
        // exactly text.Substring(5000).
        var text = new string('a', 5000) + new string('b', 10000);
        var path = NewLog(text);
        FmNguiLogfileView.ShowLogfile();
        StandIn.Frame();
        Assert.Equal(text.Substring(5000), GameObject.Find("TextField").GetComponent<UILabel>().text);

        TapIn("LogfileViewComplete", "ButtonDelete");
        Assert.False(File.Exists(path));
        Assert.Null(GameObject.Find("LogfileViewComplete"));
    }
}
