/*
 * Shows a paged help panel driven by the shared Message broadcast. Start subscribes to the
 * broadcast, picks the fadeIn and fadeOut tweens from go, resets to page 1 and fades the panel in.
 * Button clicks arrive as ButtonClicked messages: Next and Previous move between pages, and OK
 * fades the panel out. OK and a back request both fade the panel out and send a request for the
 * main menu.
 */
using UnityEngine;

public class GUI_HelpMenu : MonoBehaviour
{
	
	public GameObject go;
	public dfPanel panel;
		/// <summary>
		/// Start fills this with every float tween on go and keeps the ones whose TweenName is
		/// fadeIn or fadeOut. Both must exist, because they are played without a null check.
		/// </summary>
		private dfTweenFloat[] panel_Fades;
		private dfTweenFloat panel_FadeOut;
		private dfTweenFloat panel_FadeIn;
	
	public dfButton buttonNext;
	public dfButton buttonPrevious;
	public dfButton buttonOK;
	
	public dfPanel helpStep01;
	public dfPanel helpStep02;
	public dfPanel helpStep03;
	
	/// <summary>
	/// Page index starting at 1; DisplayCurrentHelpStep draws pages 1 and 2, matching
	/// maxHelpStepAvailable.
	/// </summary>
	private int currentHelpStepShowing = 1;
	private int maxHelpStepAvailable = 2;
	
	// Use this for initialization
	public void Start ()
	{
		// The subscription lasts until a removeYourselfFromTheBroadcast text message arrives.
		Message.Broadcast += OnBroadcast;
	
		panel_Fades = go.GetComponents<dfTweenFloat>();
		foreach (dfTweenFloat anim in panel_Fades) {
			if (anim.TweenName == "fadeIn") {
				panel_FadeIn = anim;
			}
			else if (anim.TweenName == "fadeOut") {
				panel_FadeOut = anim;
			}
		}
		
		currentHelpStepShowing=1;
		DisplayCurrentHelpStep();
								
		EnableAndShow();
	}
	
	//Called when we get a message
	void OnBroadcast(Message message)
	{	
		switch(message.type)
		{						
			case Message.MessageType.Text:				
				HandleTextMessage(message);
				break;
			
			case Message.MessageType.ButtonClicked:				
				OnClick_Button((message as Message_ButtonClicked).control, (message as Message_ButtonClicked).mouseEvent);
				break;
		}
	}
	
	void HandleTextMessage (Message message)
	{	
		switch (message.text)
		{					
			case "removeYourselfFromTheBroadcast":
				Message.Broadcast -= OnBroadcast;
				break;
			case "messageHideAllMenusExceptMainRightAway":
				panel.Opacity = 0.0f;
				break;
			case "messageGoBackOneScreen":
				// Acts only at full opacity, so a back request while the panel is hidden or still
				// fading is ignored.
				if (panel.Opacity==1) GoBack();
				break;
			case "messageShowHelpMenu":
				EnableAndShow();
				break;
		}
	}
	
	public void OnClick_Button(dfControl control, dfMouseEventArgs mouseEvent)
	{				
		
		// Buttons are told apart by their GameObject name, so renaming one in the scene stops its
		// case from matching.
		switch (mouseEvent.Source.name)
		{
			case "helpMenu_Button_OK":				
				panel_FadeOut.Play();
				new Message("messageShowMainMenu");			
				break;				
			case "helpMenu_Button_Next":
				if (currentHelpStepShowing < maxHelpStepAvailable)
				{	
					currentHelpStepShowing++;
					DisplayCurrentHelpStep();
				}
				break;
			case "helpMenu_Button_Previous":
				if (currentHelpStepShowing > 0)
				{					
					currentHelpStepShowing--;
					DisplayCurrentHelpStep();
				}
				break;
		}
	}
	
	
	
	private void EnableAndShow()
	{
		panel.Enable();		
		panel_FadeIn.Play();
		
		// Records the help menu as the saved state for quitting each time it is shown.
		PlayerPrefs.SetInt("prefsStateOnQuit", Types.soqHelpMenu);
	}
	
	
	void DisplayCurrentHelpStep()
	{
		// Page 1 enables only Next and page 2 enables only Previous, so the buttons mark the ends
		// of the two pages.
		switch(currentHelpStepShowing)
		{
			case 1:
				helpStep01.IsVisible=true;
				helpStep02.IsVisible=false;
			
				buttonNext.IsEnabled=true;
				buttonPrevious.IsEnabled=false;
			break;
		
			case 2:
				helpStep01.IsVisible=false;
				helpStep02.IsVisible=true;
			
				buttonNext.IsEnabled=false;
				buttonPrevious.IsEnabled=true;
			break;
		}
	}
	
	
	void GoBack()
	{		
		panel_FadeOut.Play();
		new Message("messageShowMainMenu");
	}
}
