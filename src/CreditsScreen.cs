/*
 * Shows the credits screen with a back button, a data-collection toggle, a support mail link and a
 * privacy link chosen by language. Show adds the back button's slide tween on first use, picks the
 * link for the current language, fades in and stores the back callback. The back button and the
 * hardware back key both call that callback; hardware back acts only while the screen is visible.
 */
using UnityEngine;

public class CreditsScreen : MonoBehaviour, IGameScreen {

	public float OUT_OFFSET;
	public UIWidget Back;
	public DataButton DataButton;
	public UILabel PrivacyLinkLabel;
	
	private TransitionTween m_backTween;
	
	private UIPanel m_panel;

	private bool m_visible;

	private System.Action m_onBack;

	/// <summary>
	/// Replaced on every Show, so OnPrivacyLink opens the link for the language current at the last
	/// Show.
	/// </summary>
	private string m_privacyLink = "http://studio.example/appsupport/privacy/en.html";
	
	void Awake()
	{
		m_panel = gameObject.GetComponent<UIPanel>();
		m_panel.alpha = 0f;
	}
	
	public void Initialise(MainController mainController)
	{
		this.DataButton.Initialise(mainController);

		HardwareBackButton.RegisterListener(OnHardwareBack);
	}
	
	/// <summary>
	/// onBackPressed is called directly by OnBack and OnHardwareBack, so it must not be null.
	/// </summary>
	public void Show(float time, float delay, System.Action onBackPressed)
	{
		if(m_backTween == null)
		{
			m_backTween = TransitionTween.Add(Back, new Vector3(-OUT_OFFSET, 0f, 0f));
		}

		m_privacyLink = DetermineLocalisedPrivacyLink();
		PrivacyLinkLabel.text = m_privacyLink;
		
		// Reuses the game-over screen's full alpha of 1.
		UIHelper.TweenAlphaTo(gameObject, ClassicGameOverScreen.SHOW_ALPHA, time, delay);
		m_backTween.TweenIn(time, delay, true);
		m_onBack = onBackPressed;
		
		m_visible = true;

		this.DataButton.Refresh();

		RefreshNavigation();
		UIDevice.ScreenShow(Back);
	}

	private void RefreshNavigation()
	{
		var backButton = Back.GetComponent<UIKeyNavigation>();
		var dataButton = DataButton.GetComponent<UIKeyNavigation>();
		
		NavigationHelper.RefreshLeftRightNavigation(new UIKeyNavigation[]{backButton, dataButton});
		// Back moves down to the data toggle and the toggle moves up to Back.
		NavigationHelper.RefreshUpDownNavigation(new UIKeyNavigation[]{backButton}, new UIKeyNavigation[]{dataButton});
	}
	
	public void Hide(float time, float delay)
	{
		if(m_visible)
		{
			UIHelper.TweenAlphaTo(gameObject, 0f, time, delay);
			m_backTween.TweenOut(time, delay, true);
			
			UIDevice.ScreenHide();
			m_visible = false;
		}
	}
	
	public void OnBack()
	{
		m_onBack();
	}
	
	public void OnSupportMailLink()
	{
		Application.OpenURL("mailto:info@studio.example");
	}
	
	public void OnPrivacyLink()
	{
		Application.OpenURL(m_privacyLink);
	}

	/// <summary>
	/// The lower-cased code is matched by prefix in order; the first match wins and anything else
	/// falls back to English. Example: "pt-BR" becomes "pt-br" and gets the pt-br page, while
	/// "pt-PT" gets the plain Portuguese page. Only "zh-cht" gets traditional Chinese; other zh
	/// codes get simplified.
	/// </summary>
	private string DetermineLocalisedPrivacyLink()
	{
		string privacyLink = "http://studio.example/appsupport/privacy/en.html";
		string languageCode = I2.Loc.LocalizationManager.CurrentLanguageCode.ToLower();

		if(languageCode.StartsWith("fr"))
		{
			privacyLink = "http://studio.example/appsupport/privacy/fr.html";
		}
		else if(languageCode.StartsWith("de"))
		{
			privacyLink = "http://studio.example/appsupport/privacy/de.html";
		}
		else if(languageCode.StartsWith("it"))
		{
			privacyLink = "http://studio.example/appsupport/privacy/it.html";
		}
		else if(languageCode.StartsWith("es"))
		{
			privacyLink = languageCode == "es-mx" ?
				"http://studio.example/appsupport/privacy/es-mx.html" :
				"http://studio.example/appsupport/privacy/es.html";
		}
		else if(languageCode.StartsWith("pt"))
		{
			privacyLink = languageCode == "pt-br" ?
				"http://studio.example/appsupport/privacy/pt-br.html" :
				"http://studio.example/appsupport/privacy/pt.html";
		}
		else if(languageCode.StartsWith("ja"))
		{
			privacyLink = "http://studio.example/appsupport/privacy/ja.html";
		}
		else if(languageCode.StartsWith("zh"))
		{
			privacyLink = languageCode == "zh-cht" ?
				"http://studio.example/appsupport/privacy/zh-hant.html" :
				"http://studio.example/appsupport/privacy/zh-hans.html";
		}
		else if(languageCode.StartsWith("ru"))
		{
			privacyLink = "http://studio.example/appsupport/privacy/ru.html";
		}
		else if(languageCode == "ko")
		{
			privacyLink = "http://studio.example/appsupport/privacy/ko.html";
		}
		else if(languageCode.StartsWith("tr"))
		{
			privacyLink = "http://studio.example/appsupport/privacy/tr.html";
		}
		else if(languageCode.StartsWith("ar"))
		{
			privacyLink = "http://studio.example/appsupport/privacy/ar.html";
		}
		else if(languageCode.StartsWith("ms"))
		{
			privacyLink = "http://studio.example/appsupport/privacy/ms.html";
		}
		else if(languageCode.StartsWith("id"))
		{
			privacyLink = "http://studio.example/appsupport/privacy/id.html";
		}
		else if(languageCode.StartsWith("th"))
		{
			privacyLink = "http://studio.example/appsupport/privacy/th.html";
		}
		else if(languageCode.StartsWith("vi"))
		{
			privacyLink = "http://studio.example/appsupport/privacy/vi.html";
		}

		return privacyLink;
	}

	private bool OnHardwareBack()
	{
		if(m_visible)
		{
			m_onBack();
			return true;
		}
		return false;
	}
}
