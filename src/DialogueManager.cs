/*
 * Drives a single dialogue bubble through a static instance, dm. SetDialogueBulle resets the
 * bubble, queues the texts and shows the first one. Each LaunchNextText call shows the next queued
 * text. The Next or End button is chosen by whether any texts remain. ShowDialogueBulle and
 * HideDialogueBulle only toggle animator bools. Hide also runs CloseIntroductionPanel when the
 * functionName given with the dialogue is "LaunchTravelerChoice".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour {

    /// <summary>
    /// Static instance set in Awake; it holds whichever instance woke last.
    /// </summary>
    public static DialogueManager dm;
    public GameObject dialogueBulle;
    public List<Sprite> portraits;

    /// <summary>
    /// Texts not yet shown. Index 0 is always the next one to show.
    /// </summary>
    private List<string> dialogues;
    private string persoName;
    private Animator anim;
    /// <summary>
    /// Tag given with each dialogue. HideDialogueBulle and CloseIntroductionPanel use it to decide
    /// what happens after the bubble closes.
    /// </summary>
    private string functionName;

    private void Awake()
    {
        dm = this;
        dialogueBulle.SetActive(true);
        anim = dialogueBulle.GetComponent<Animator>();
        dialogues = new List<string>();
    }

    //Affiche la Bulle de dialogue
    public void ShowDialogueBulle()
    {
        anim.SetBool("hideDialogue", false);
        anim.SetBool("showDialogue", true);
    }

    //Cache la bulle de dialogue
    public void HideDialogueBulle()
    {
        dialogueBulle.transform.Find("Next_Button").gameObject.SetActive(false);
        dialogueBulle.transform.Find("End_Button").gameObject.SetActive(false);
        anim.SetBool("hideDialogue", true);
        anim.SetBool("showDialogue", false);

        // Before any SetDialogueBulle call this is null, which passes this check but fails the
        // name test, so nothing runs.
        if(functionName != string.Empty)
        {
            if(functionName == "LaunchTravelerChoice")
            {
                StartCoroutine(CloseIntroductionPanel());
            }
        }
    }

    //Set la bulle de dialogue
    public void SetDialogueBulle(string nom, int imgnum, List<string> texts, string functionNameAtEnd)
    {
        // Clearing first stops leftover texts from an unfinished dialogue from appending to the
        // new one.
        Init();
        InitAnimator();

        if (nom != null && texts != null)
        {
            for (int i = 0; i < texts.Count; i++)
            {
                dialogues.Add(texts[i]);
            }

            // texts must hold at least one entry, because the first is shown immediately. With
            // three texts, one is shown, two remain and Next appears. After two LaunchNextText
            // calls none remain and End appears.
            dialogueBulle.transform.Find("Dialogue_Text").GetComponent<Text>().text = dialogues[0];
            // Remove deletes the first equal string, which is index 0 itself, so this works as a
            // dequeue.
            dialogues.Remove(dialogues[0]);

            dialogueBulle.transform.Find("Nom_Text").GetComponent<Text>().text = nom;
            functionName = functionNameAtEnd;

            persoName = nom;

            if (dialogues.Count > 0)
            {
                SetNextButton();
            }
            else
            {
                SetCloseButton();
            }

        }

        else
        {
            Debug.Log("Il manque des paramètres pour afficher correctement la bulle de dialogue. (DialogueManager/Fonction SetDialogueBulle)");
        }
    }

    //Lancer le texte suivant
    public void LaunchNextText()
    {
        // Reached from the Next button, which is only active while dialogues is non-empty.
        dialogueBulle.transform.Find("Dialogue_Text").GetComponent<Text>().text = dialogues[0];
        dialogues.Remove(dialogues[0]); 

        dialogueBulle.transform.Find("Nom_Text").GetComponent<Text>().text = persoName;

        if (dialogues.Count > 0)
        {
            SetNextButton();
        }
        else
        {
            SetCloseButton();
        }
    }

    //Set le bouton "Suivant"
    private void SetNextButton()
    {
        dialogueBulle.transform.Find("End_Button").gameObject.SetActive(false);
        dialogueBulle.transform.Find("Next_Button").gameObject.SetActive(true);
    }

    //Set le bouton de fermeture.
    private void SetCloseButton()
    {
        dialogueBulle.transform.Find("Next_Button").gameObject.SetActive(false);
        dialogueBulle.transform.Find("End_Button").gameObject.SetActive(true);
    }

    //Réinitialise les composantes de la bulle de dialogue.
    private void Init()
    {
        dialogues.Clear();
        dialogueBulle.transform.Find("Next_Button").gameObject.SetActive(false);
        dialogueBulle.transform.Find("End_Button").gameObject.SetActive(false);
        dialogueBulle.transform.Find("Dialogue_Text").GetComponent<Text>().text = string.Empty;
        dialogueBulle.transform.Find("Nom_Text").GetComponent<Text>().text = string.Empty;
    }

    //Réinitialise l'animator
    private void InitAnimator()
    {
        // Both bools are cleared so that the next Show or Hide starts a fresh transition.
        anim.SetBool("hideDialogue", false);
        anim.SetBool("showDialogue", false);
    }

    private IEnumerator CloseIntroductionPanel()
    {
        // This local animator shadows the bubble's anim field and belongs to the transition layer.
        Animator anim = GameObject.Find("TransitionForward_Layer").GetComponent<Animator>();
        anim.SetBool("isTransition", true);
        // Waits one second for the transition animation before clearing the layer to transparent
        // and closing the introduction panel.
        yield return new WaitForSeconds(1f);
        UIManager.uim.canvas_UI.transform.Find("TransitionForward_Layer").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        UIManager.uim.introduction_Panel.SetActive(false);

        // functionName is checked again after the wait, so a dialogue set during that second can
        // stop the traveler panel from opening.
        if (functionName == "LaunchTravelerChoice")
        {
            UIManager.uim.ShowVoyageurPanel_New();
        }
    }
}
