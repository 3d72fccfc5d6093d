using System;
using System.IO;
using System.Linq;
using System.Text;
using LorroMex.Helper;
using LorroMex.PlatformHelper;
using UnityEngine;
using Xunit;

public class LogfileViewTest
{
    private static string NewLog(string text)
    {
        StandIn.Clear();
        FmLogging.LogfilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
        if (text != null)
            File.WriteAllText(FmLogging.LogfilePath, text);
        return FmLogging.LogfilePath;
    }

    private static void TapIn(string screen, string button)
    {
        StandIn.Tap(FmGameObject.FindInChildren(GameObject.Find(screen), button));
        StandIn.Frame();
    }

    [Fact]
    public void SendMailsTheLogThroughTheLocalServerAfterYes()
    {
        var line = "Fehler " + Guid.NewGuid();
        NewLog(line);
        var inbox = Path.Combine(Environment.GetEnvironmentVariable("PLATFORMHELPER_MAILDIR") ?? "/tmp/platformhelper-mail", "new");
        Func<string[]> mails = () => Directory.Exists(inbox) ? Directory.GetFiles(inbox) : new string[0];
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
