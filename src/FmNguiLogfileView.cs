/*
 * Shows the application log file in a prefab window with OK, Delete and Send buttons. ShowLogfile
 * checks that the file exists, builds the view, wires the buttons to that instance and loads the
 * text into the label. Delete removes the log through the logging helper. Send checks for an
 * internet connection, asks for confirmation, mails the file and closes the window.
 */
using System;
using System.IO;
using UnityEngine;
using HelperNet = LorroMex.Helper;
using LocCommon = LorroMex.LocCommon;
using LocCommonGame = LorroMex.LocCommonGame;
using System.Text;
using LorroMex.GameHelper;
using LorroMex.Web;
using LorroMex.Web.Mail;

namespace LorroMex.PlatformHelper
{
  public class FmNguiLogfileView : MonoBehaviour
  {
    private const string OkButtonId = "ButtonOk";
    private const string SendButtonId = "ButtonSend";
    private const string DeleteButtonId = "ButtonDelete";

    public UILabel TextField;

    /// <summary>
    /// Root of the instantiated prefab; every close path destroys it rather than only this
    /// component's object.
    /// </summary>
    private GameObject root;
    private string logfileText = string.Empty;

    public static void ShowLogfile()
    {
      if (!File.Exists(FmAppPath.Data.LogfileApplication))
      {
        HelperNet.FmErrorMessage.Show("Logdateianzeige", "Es wurde keine Logdatei gefunden");
        return;
      }

      FmNguiLogfileView view = CreateFmNguiLogfileView();
      if (view == null)
        return;
      view.DataToControls();
    }

    private static FmNguiLogfileView CreateFmNguiLogfileView()
    {
      var prefabScript = FmLoadPrefab.LoadPrefabWithScript<FmNguiLogfileView>("LogfileViewComplete");
      if (prefabScript == null)
        return null;

      FmNguiLogfileView script = prefabScript.Script;
      script.root = prefabScript.PrefabRoot;

      // The delegates capture the new script instance, so each window's buttons act on their own
      // view.
      FmUIButton.AddOnClickCallback(script.root, OkButtonId,
        delegate { script.OnClick(); });
      FmUIButton.AddOnClickCallback(script.root, DeleteButtonId,
        delegate { script.OnClickDeleteButton(); });
      FmUIButton.AddOnClickCallback(script.root, SendButtonId,
        delegate { script.OnClickSendButton(); });
      return script;
    }

    private void Start()
    {
      // Escape destroys the same prefab root as the OK button.
      FmNguiEscHandler.Register(gameObject, delegate { Destroy(root); });
    }

    public void OnClick()
    {
      Close();
    }

    public void OnClickDeleteButton()
    {
      DeleteLogfile();
    }

    public void OnClickSendButton()
    {
      SendLogfile();
    }

    /// <summary>
    /// Only the tail of a long log is shown: a 25,000-character file displays its last 10,000
    /// characters. Any read error shows a message box and leaves the label unchanged.
    /// </summary>
    private void DataToControls()
    {
      try
      {
        var reader = new StreamReader(FmAppPath.Data.LogfileApplication, Encoding.Default);
        logfileText = reader.ReadToEnd();
        if (logfileText.Length > 10000 + 1)
          logfileText = logfileText.Substring(logfileText.Length - 10000);
        reader.Close();

        TextField.text = logfileText;
      } catch (Exception e)
      {
        LorroMex.Helper.FmErrorMessage.Show("Logdatei einlesen",
          "Die Logdatei konnte nicht eingelesen werden:\n\n{0}", e.Message);
      }
    }

    private void DeleteLogfile()
    {
      LorroMex.Helper.FmLogging.DeleteLogfile();
      Close();
    }

    private void SendLogfile()
    {
      if (!FmWebConnectionTest.HasConnection())
      {
        LorroMex.Helper.FmErrorMessage.Show(
          LocCommon.Translated.InternetConnection, LocCommon.Translated.NoInternetMsg);
        return;
      }

      FmNguiMsgBox.ShowLocalizedYesNoMsgBox(
        "Common.LogfileSendTitle", "Common.SendLogfileQuestion",
        delegate { SendLogfileIntern(); }, null);
    }

    /// <summary>
    /// A successful send shows a confirmation that closes the window when dismissed; a failed send
    /// closes it at once without a message.
    /// </summary>
    private void SendLogfileIntern()
    {
      bool success = FmErrorMail.SendFile(
        LorroMex.Helper.FmLogging.LogfilePath, 350, MobErrCred.gr(), MobErrCred.gu(), MobErrCred.gp());
      if (success)
        FmNguiMsgBox.ShowLocalizedMsgBox(
          "Common.LogfileSendTitle", "Common.LogfileSendMsg", delegate { Close(); });
      else
        Close();
    }

    private void Close()
    {
      Destroy(root);
    }
  }
}
