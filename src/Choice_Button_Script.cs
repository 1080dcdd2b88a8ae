/*
 * Binds one Option to a UI button, showing its title and sprite, and forwards clicks to the
 * option's own event; AddToBilan records it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Choice_Button_Script : MonoBehaviour
{
    Option option;
    public Text t;
    public Image img;
   public  Button _button;
    void Awake()
    {
        _button = this.GetComponent<Button>();
    }
    void Update()
    {
    }
    public Option getChoice()
    {
        return option;
    }
    public void setChoice(Option option)
    {
        // Clearing first keeps a reused button from also firing earlier options' events.
        _button.onClick.RemoveAllListeners();
        this.option = option;
        t.text = option._title;
        img.sprite = option._sprite;
        _button.onClick.AddListener(()=> 
        {
            option.OnEvent.Invoke();
        });
    }
    public void AddToBilan(StepManager stepManager)
    {
        Bilan.AddChoice(option);

        stepManager.ChoiceSelected();
    }
    public void SetActive(bool bo)
    {
        this.gameObject.SetActive(bo);
    }
}
