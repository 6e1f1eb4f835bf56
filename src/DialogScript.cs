/*
 * Shows the mission briefing panel. On start it hides the main canvas, picks a briefing for levels
 * 1 to 10, and after 4.5 seconds hides itself and restores the canvas and player controls. Later
 * objectives go through showObjectiveBox, which hides the controls and canvas and types the given
 * text one character at a time. hideDialog then plays the closing animation and brings the canvas
 * back 0.9 seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DialogScript : MonoBehaviour
{
    public Text dialogText;
    public GameObject okBtn;
    public GamePlayManager gpm;

    string story;

    /// <summary>
    /// Seconds between typed characters; at 0.125, a 40-character story takes 5 seconds.
    /// </summary>
    public float speed = 0.125f;

    // Use this for initialization
    void Start()
    {

        gpm.mainCanvas.SetActive(false);

        switch (GameConstants.activeLevel)
        {
            case 1:
                dialogText.text = "The Central Bank is Robbed, Stop the Robbers Car by hitting it and Kill the two Looters";
                break;
            case 2:
                dialogText.text = "Take the Special Agent to the Crime Scene as Early as Possible";
                break;
            case 3:
                dialogText.text = "The Agent has Completed the Investigation, Take him Back to Head Quarters";
                break;
            case 4:
                dialogText.text = "Two Cars are Causing havoc in The City, Destroy Both Cars";
                break;
            case 5:
                dialogText.text = "Reach the Crime Scene to PickUp the Criminal and Drop him to The Police Station";
                break;
            case 6:
                dialogText.text = "The Central Mall is Robbed, Stop the Robbers Car by hitting it and Kill the three Looters";
                break;
            case 7:
                dialogText.text = "Four Terrorists are Cornered at the Petrol Pump, Reach the Pump and Kill them ";
                break;
            case 8:
                dialogText.text = "Pick your Partner Agents from Office and then Drop them to the Crime Scene";
                break;
            case 9:
                dialogText.text = "Escape From the Main Gate, Knock Out Any Terrorist in Your Way!";
                break;
            case 10:
                dialogText.text = "Your Hero has Gone Berserk! Kill 5 Public Civilians!";
                break;
            // Levels outside 1 to 10 keep whatever text the dialog already holds.
            default:
                break;
        }
        Invoke("hideObjBox", 4.5f);

    }

    public void hideObjBox()
    {
        this.gameObject.SetActive(false);
        gpm.mainCanvas.SetActive(true);
        gpm.playerControls.SetActive(true);
    }

    public void showObjectiveBox (string textToShow)
    {
        gpm.playerControls.SetActive(false);
        this.gameObject.SetActive(true);
        gpm.dialogScript.GetComponent<Button>().interactable = true;
        gpm.mainCanvas.SetActive(false);
        story = textToShow;
        // The text starts as a single space, so the typed story appears after that leading space.
        dialogText.text = " ";

        // Started by name, so StopCoroutine("PlayText") can end it. The foreach reads story once
        // at its start, so a second call while typing runs another coroutine that appends to the
        // same text.
        StartCoroutine("PlayText");
    }

    IEnumerator PlayText()
    {
        // Types the story one character every speed seconds.
        foreach (char letter in story)
        {
            dialogText.text += letter;
            yield return new WaitForSeconds(speed);
        }
    }

    public void hideDialog()
    {
        // The button is made non-interactable here and is made interactable again only by
        // showObjectiveBox.
        gpm.dialogScript.GetComponent<Button>().interactable = false;
        this.gameObject.GetComponentInChildren<Animator>().SetBool("complete", true);
        // Only the main canvas comes back here; unlike hideObjBox, player controls are not
        // re-enabled.
        Invoke("showCanvas", 0.9f);
    }

    public void showCanvas()
    {
        gpm.mainCanvas.SetActive(true);
    }
}
