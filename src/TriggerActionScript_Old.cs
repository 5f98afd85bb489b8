/*
 * Steps through a conversation: each call shows the next line, and once the last line is reached
 * it shows that line again; completing the conversation clears the text and disables the collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerActionScript_Old : MonoBehaviour
{
    public Text ConversationText;
    public string[] ConversationLines;

    int currentLine = -1;

    public void UpdatePointText()
    {
        if (currentLine < ConversationLines.Length - 1)
        {
            currentLine++;
        }
        ConversationText.text = ConversationLines[currentLine];
    }

    public void ConversationCompleted_OK()
    {
        ConversationText.text = string.Empty;
        GetComponent<Collider>().enabled = false;
    }
}
