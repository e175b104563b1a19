// Stand-in for TrelloForm (an asset-store feedback form that posts the player's feedback to a Trello board): the
// form is shown the same way, but the feedback sent is written to a local file, under
// Application.persistentDataPath/Feedback, instead of going to the web service.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The feedback form: ShowForm shows it; its send button (or a call to SendFeedback) writes the title and the
/// description typed in to a file, hides the form and calls back.
/// </summary>
public class TrelloForm : MonoBehaviour
{
    public const string feedbackFolder = "Feedback";

    /// <summary>The form's panel, shown by ShowForm and hidden once sent; none: the form is always there.</summary>
    public GameObject form;
    public TMP_InputField titleInput;
    public TMP_InputField descriptionInput;
    public Button sendButton;

    private Action onSent;
    private bool withScreenshot;
    private string lastFeedbackFile;

    private void Awake()
    {
        if (sendButton != null)
        {
            sendButton.onClick.AddListener(SendFeedback);
        }
    }

    /// <summary>
    /// Shows an empty form. <paramref name="_takeScreenshot"/>: the real form attaches a picture of the screen,
    /// taken with <paramref name="_toHideOnScreenshot"/> hidden; nothing is drawn here, so the file only says
    /// whether one was asked for. <paramref name="_onSent"/> is called once the feedback is sent.
    /// </summary>
    public void ShowForm(bool _takeScreenshot, Action _onSent, List<GameObject> _toHideOnScreenshot)
    {
        withScreenshot = _takeScreenshot;
        onSent = _onSent;
        if (titleInput != null)
        {
            titleInput.text = "";
        }
        if (descriptionInput != null)
        {
            descriptionInput.text = "";
        }
        if (form != null)
        {
            form.SetActive(true);
        }
    }

    /// <summary>Writes the feedback to a new file under persistentDataPath/Feedback, hides the form and calls back.</summary>
    public void SendFeedback()
    {
        string folder = Path.Combine(Application.persistentDataPath, feedbackFolder);
        Directory.CreateDirectory(folder);
        DateTime now = DateTime.Now;
        string path = Path.Combine(folder, "feedback_" + now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture) + ".txt");
        for (int i = 2; File.Exists(path); i++)
        {
            path = Path.Combine(folder, "feedback_" + now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture) + "_" + i + ".txt");
        }
        StringBuilder text = new StringBuilder();
        text.Append("Title: ").Append(titleInput != null ? titleInput.text : "").Append('\n');
        text.Append("Date: ").Append(now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)).Append('\n');
        text.Append("Version: ").Append(Application.version).Append('\n');
        text.Append("Screenshot: ").Append(withScreenshot ? "asked for, none taken (nothing is drawn here)" : "none").Append('\n');
        text.Append('\n').Append(descriptionInput != null ? descriptionInput.text : "").Append('\n');
        File.WriteAllText(path, text.ToString());
        lastFeedbackFile = path;
        Debug.Log("TrelloForm: feedback written to " + path);
        if (form != null)
        {
            form.SetActive(false);
        }
        Action callback = onSent;
        onSent = null;
        callback?.Invoke();
    }

}
