/*
 * Settings panel backed by ObscuredPrefs. Start restores sensitivity and the three post-effect
 * toggles. OnStartVolume restores volume. The change handlers write the new values back. Volume is
 * stored as 0–1 but shown and slid as 0–100.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
public class Setting : MonoBehaviour {
	public Image[] FlagsObjects;
	public Slider AudioSlider;
	public Text AudioVolumeText;
	public Color StandartColor;
	public Text CurrentOptionText;
	public Slider SensivitySlider;
	public Text currentSensivity;
	public Toggle ToggleDepth;
	public Toggle ToggleBloom;
	public Toggle ToggleSSAO;
	/// <summary>
	/// Marks the starting option label as selected before ChangeOptionsMenu first swaps it.
	/// </summary>
	void Awake() {
		CurrentOptionText.color=Color.white;
	}

	public void SetDepth(bool active){
		ObscuredPrefs.SetBool("Depth",active);
	}
	public void SetSSAO(bool active){
		ObscuredPrefs.SetBool("SSAO",active);
	}
	public void SetBloom(bool active){
		ObscuredPrefs.SetBool("Bloom",active);
	}
	// Use this for initialization
	void Start () {
		if(ObscuredPrefs.HasKey("Sensivity")){
			float value=ObscuredPrefs.GetFloat("Sensivity");
			// Cuts rather than rounds to one decimal for display: 1.37 becomes 13.7, then 13, then
			// 1.3.
			value=(int)(value*10)/10f;
			SensivitySlider.value=value;
			currentSensivity.text=""+value;
		}
		if(ObscuredPrefs.HasKey("Depth")){
			ToggleDepth.isOn=ObscuredPrefs.GetBool("Depth");
			
		}
		if(ObscuredPrefs.HasKey("SSAO")){
			ToggleSSAO.isOn=ObscuredPrefs.GetBool("SSAO");
			
		}
		if(ObscuredPrefs.HasKey("Bloom")){
			ToggleBloom.isOn=ObscuredPrefs.GetBool("Bloom");
			
		}
		
	}
	public void OnStartVolume(){
		// A stored 0.45 shows as 45. With no saved key it falls back to 100, full volume.
		float volume= ObscuredPrefs.HasKey("MainVolume")?ObscuredPrefs.GetFloat("MainVolume")*100:100;
		AudioVolumeText.text=""+volume;
		AudioSlider.value=volume;
		// AudioListener.volume takes 0–1, so the 0–100 value is divided back down.
		AudioListener.volume=(float)volume/100;
	}
	public void ChangeSensivity(){
		float value=SensivitySlider.value;
		ObscuredPrefs.SetFloat("Sensivity",value);
		// The full-precision value is saved. Only the label gets the cut-down value.
		value=(int)(value*10)/10f;
		currentSensivity.text=""+value;
	}
	// Update is called once per frame
	void Update () {
		
	}
	public void ChangeLanguage()
	{
		// Moves to the next language first, so the flags show the new language's sprite.
		LocalManager.Instance.NextLanguage();
		SpriteLanguageChange();
		
		
	}
	public void SpriteLanguageChange(){
		for(int i=0;i<FlagsObjects.Length;i++)
		{
		// Every flag image gets the same sprite.
		FlagsObjects[i].sprite=LocalManager.Instance.GetFlag();
		}
	
		
		
	}
	public void ChangeSound(float value){
		// Rounds to a whole percent: 72.6 becomes 73, stored as 0.73 and set on the listener.
		int ints= Mathf.RoundToInt(value);
		AudioSlider.value=ints;
		AudioVolumeText.text=""+ints;
		AudioListener.volume=(float)ints/100;
		ObscuredPrefs.SetFloat("MainVolume",(float)ints/100);
	}
	/// <summary>
	/// Restores the old label to StandartColor, turns the new one white, and makes it the current
	/// one.
	/// </summary>
	public void ChangeOptionsMenu(Text textChange){
		CurrentOptionText.color=StandartColor;
		textChange.color=Color.white;
		CurrentOptionText=textChange;
	}
	public void setQuality(int level){
		QualitySettings.SetQualityLevel(level);
		// Saved under "QualitySetting". This class does not read it back.
		ObscuredPrefs.SetInt("QualitySetting",level);
	}
}
