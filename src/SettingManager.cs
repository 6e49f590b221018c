/*
 * Runs the settings tab. It has eight buttons (volume, review and recommend toggles, an alpaca
 * entry, and four language choices) plus a download button attached to the alpaca button. Start
 * binds each button to an index constant, text IDs and a setting type, and gathers the
 * setting_text marks and two click sounds. Appear restores the buttons from the saved values with
 * sounds suppressed. TouchButton then flips or picks a value, saves it and plays a sound. The
 * SettingButton callbacks open store pages or chain the alpaca and download buttons, and
 * _first_touch keeps every callback inactive until a touch happens in the current showing.
 */
using UnityEngine;

/// <summary>
/// Setting manager.
/// </summary>
public class SettingManager : TabManager
{
    /// <summary>
    /// These are indices into _sb, and MAX sizes the array. Start casts each index to
    /// eSETTING_TYPE, so that enum must follow this same order.
    /// </summary>
    private const int VOL = 0;    
    private const int REV = 1;
    private const int REC = 2;
    private const int LGE = 3;
    private const int LGJ = 4;
    private const int LGK = 5;
    private const int LGC = 6;
    private const int ALP = 7;
    private const int MAX = 8;

    /// <summary>
    /// Exit clears this flag.
    /// </summary>
    public bool running;
    
    private ParentPig _parent_pig;
    private DlButton _dl;
    /// <summary>
    /// Lets the first FixedUpdate run Init once, after Start has filled _sprite_mark.
    /// </summary>
    private bool _initial;
    /// <summary>
    /// False from each Appear until the user presses a setting button or the download button. Every
    /// callback below does nothing while it is false.
    /// </summary>
    private bool _first_touch;
    // init
    private SettingButton[] _sb = new SettingButton[MAX];
    /// <summary>
    /// Holds the setting_text sprite roots found in Start. Init hides their parts and Appear shows
    /// them again.
    /// </summary>
    private Script_SpriteStudio_Root[] _sprite_mark = new Script_SpriteStudio_Root[4];
    
    private void Start()
    {
        // d is the Data component on Manager. The parent pig is fetched as an EventParentPig and
        // stored as its base type.
        d = GameObject.Find("Manager").GetComponent<Data>();
        _pm = GameObject.Find("Character").GetComponent<PigManager>();
        _parent_pig = GameObject.Find("Character/Camera/View/ParentPig").GetComponent<EventParentPig>();
        
        _sb[VOL] = transform.FindChild("Volume").gameObject.GetComponent<SettingButton>();
        _sb[VOL].SetTextID(0, 1);
        _sb[REV] = transform.FindChild("Review").gameObject.GetComponent<SettingButton>();
        _sb[REV].SetTextID(2, 2);
        _sb[REC] = transform.FindChild("Recommend").gameObject.GetComponent<SettingButton>();
        _sb[REC].SetTextID(3, 3);
        _sb[ALP] = transform.FindChild("Alpaca").gameObject.GetComponent<SettingButton>();
        _sb[ALP].SetTextID(4, 4);
        _sb[LGE] = transform.FindChild("LangEn").gameObject.GetComponent<SettingButton>();
        _sb[LGE].SetTextID(6, 6);
        _sb[LGJ] = transform.FindChild("LangJa").gameObject.GetComponent<SettingButton>();
        _sb[LGJ].SetTextID(5, 5);
        _sb[LGK] = transform.FindChild("LangKo").gameObject.GetComponent<SettingButton>();
        _sb[LGK].SetTextID(7, 7);
        _sb[LGC] = transform.FindChild("LangCn").gameObject.GetComponent<SettingButton>();
        _sb[LGC].SetTextID(8, 8);
        // Gives each button its notification target and setting type. no becomes 74, 75 and 76 for
        // volume, review and recommend, 76 for alpaca, and 77 for every language button.
        for(int i = 0; i < MAX; i++){
            _sb[i].SetNotification(this);
            _sb[i]._setting_type = (SettingButton.eSETTING_TYPE)i;
            if(i == ALP){
                _sb[i].no = 76;
            }else if(i < 3){
                _sb[i].no = 74 + i;
            }else{
                _sb[i].no = 77;
            }
        }
        // Only review, recommend and alpaca are registered for button callbacks, and review gets
        // null as the second argument.
        _sb[REV].SetButtonOnCallback(this, null);
        _sb[REC].SetButtonOnCallback(this, this);
        _sb[ALP].SetButtonOnCallback(this, this);
        
        _dl = transform.FindChild("DL").gameObject.GetComponent<DlButton>();
        _dl.SetNotification(this);
        // Parenting the download button under the alpaca button makes it move with that button.
        _dl.transform.parent = _sb[ALP].transform;
        
        // GetComponentInChildren returns this object's own Transform, so the loop walks its direct
        // children. Each child named setting_text fills the next _sprite_mark slot, is pushed to z
        // 3000 and has its animation stopped.
        Transform children = base.gameObject.GetComponentInChildren<Transform>();
        int obj_num = 0;
        foreach(Transform child in children){
            if(child.gameObject.name == "setting_text"){
                _sprite_mark[obj_num] = Library_SpriteStudio.Utility.Parts.RootGetChild(child.gameObject);
                _sprite_mark[obj_num].transform.localPosition = new Vector3(
                                                                    _sprite_mark[obj_num].transform.localPosition.x,
                                                                    _sprite_mark[obj_num].transform.localPosition.y, 
                                                                    3000.0f);
                _sprite_mark[obj_num].AnimationStop();
                obj_num++;
            }
        }
        // Component order matters: the first AudioSource becomes the concave sound and the second
        // the convex one.
        AudioSource[] audio = GetComponents<AudioSource>();
        _audio_b_concave = audio[0];
        _audio_b_convex  = audio[1];
        
        // Start leaves the completion count at MAX + 1, the same value Exit sets. Appear sets it
        // back to 0.
        _gCOMPLETE_NOTIFY = 0;
        _gCOMPLETE_INIT_COUNT = MAX + 1;
    }

    /// <summary>
    /// Stops each mark and force-hides its part named parts. This runs on the first FixedUpdate and
    /// again from Exit, and Appear unhides the parts.
    /// </summary>
    private void Init()
    {
        for(int i = 0; i < _sprite_mark.Length; i++){
            _sprite_mark[i].AnimationStop();
            _sprite_mark[i].HideSetForce(_sprite_mark[i].IDGetParts("parts"), true, false);
        }
    }

    private void FixedUpdate()
    {
        if(!_initial){
            Init();
            _initial = true;
        }
    }
    
    private void SetVolume(int onoff, bool initialization)
    {
        // Acts only when the value changes, or always during initialization. During initialization
        // only the button face is set: there is no data write, audio change, save or click sound.
        if(d.volume != onoff || initialization){
            // The order differs by direction. Turning on stores the volume before restarting
            // audio, and turning off stops audio before storing the volume.
            if(onoff == Data.ON){
                if(!initialization){
                    d.SetVolume(onoff);
                    _pm.AudioRestart();
                    d.Save();
                }
                _sb[VOL].On();
                if(!initialization) AudioButtonConcave();
            }else{
                if(!initialization){
                    _pm.AudioStop();
                    d.SetVolume(onoff);
                    d.Save();
                }
                _sb[VOL].Off();
                if(!initialization) AudioButtonConvex();
            }
        }
    }
    
    private void SetReview(int onoff, bool initialization)
    {
        // Unlike SetVolume, this writes and saves the value even during initialization, when it
        // equals the value already stored.
        if(d.review != onoff || initialization){
            if(onoff == Data.ON){
                _sb[REV].On();
                if(!initialization) AudioButtonConcave();
            }else{
                _sb[REV].Off();
                if(!initialization) AudioButtonConvex();
            }
            d.SetReview(onoff);
            d.Save();
        }
    }
    
    private void SetRecommend(int onoff, bool initialization)
    {
        // Follows the same pattern as SetReview. The first touch on it also drives the alpaca and
        // download buttons through the callbacks below.
        if(d.recommend != onoff || initialization){
            if(onoff == Data.ON){
                _sb[REC].On();
                if(!initialization) AudioButtonConcave();
            }else{
                _sb[REC].Off();
                if(!initialization) AudioButtonConvex();
            }
            d.SetRecommend(onoff);
            d.Save();
        }
    }
    
    private void SetLang(Data.eLANG lang, bool initialization)
    {
        // Turns off every language button other than the chosen one that is not already CONVEX,
        // playing a convex sound for each outside initialization, then turns on the chosen one. A
        // language outside these four turns no button on.
        if(d.lang != lang || initialization){
                
            if(lang != Data.eLANG.EN && _sb[LGE]._table_state != Table.eTABLE_STATE.CONVEX){
                _sb[LGE].Off();
                if(!initialization) AudioButtonConvex();
            }
            if(lang != Data.eLANG.JA && _sb[LGJ]._table_state != Table.eTABLE_STATE.CONVEX){
                _sb[LGJ].Off();
                if(!initialization) AudioButtonConvex();
            }
            if(lang != Data.eLANG.KO && _sb[LGK]._table_state != Table.eTABLE_STATE.CONVEX){
                _sb[LGK].Off();
                if(!initialization) AudioButtonConvex();
            }
            if(lang != Data.eLANG.CN && _sb[LGC]._table_state != Table.eTABLE_STATE.CONVEX){
                _sb[LGC].Off();
                if(!initialization) AudioButtonConvex();
            }
            
            if(lang == Data.eLANG.EN){
                _sb[LGE].On();
                if(!initialization) AudioButtonConcave();
            }else if(lang == Data.eLANG.JA){
                _sb[LGJ].On();
                if(!initialization) AudioButtonConcave();
            }else if(lang == Data.eLANG.KO){
                _sb[LGK].On();
                if(!initialization) AudioButtonConcave();
            }else if(lang == Data.eLANG.CN){
                _sb[LGC].On();
                if(!initialization) AudioButtonConcave();
            }
            
            d.SetLang(lang);
            d.Save();
            
            // The alpaca button's text ID follows the language, 4 for Japanese and 14 otherwise,
            // and the text is then redrawn.
            if(lang == Data.eLANG.JA){
                _sb[ALP].SetTextID(4, 4);
            }else{
                _sb[ALP].SetTextID(14, 14);
            }
            _sb[ALP].SetText();
        }
    }
    
    
    /// <summary>
    /// Appear this instance.
    /// </summary>
    public override void Appear()
    {
        // Zeroes both completion counters, then syncs all buttons from saved data in
        // initialization mode so no click sounds play, and shows the marks hidden by Init.
        gameObject.SetActive(true);
        _gCOMPLETE_INIT_COUNT =  0;
        _gCOMPLETE_NOTIFY = 0;
        
        SetVolume(d.volume, true);
        SetReview(d.review, true);
        SetRecommend(d.recommend, true);
        SetLang(d.lang, true);
        
        for(int i = 0; i < _sprite_mark.Length; i++){
            _sprite_mark[i].HideSetForce(_sprite_mark[i].IDGetParts("parts"), false, false);
        }
        // This is cleared last, so the callbacks stay inactive until the next touch in this
        // showing.
        _first_touch = false;
    }
    
    /// <summary>
    /// Exit this instance.
    /// </summary>
    public override void Exit()
    {
        // Resets the counter to MAX + 1 and exits all eight buttons with 100 as well as the
        // download button. It then hides the marks through Init.
        _gCOMPLETE_INIT_COUNT = MAX + 1;
        for(int i = 0; i < MAX; i++){
            _sb[i].Exit(100);
        }
        _dl.Exit();
        
        Init();
        running = false;
    }
    
    /// <summary>
    /// Touch the button.
    /// </summary>
    /// <param name='ex'>
    /// Ex.
    /// </param>
    /// <param name='position'>
    /// Position.
    /// </param>
    public override void TouchButton(ExObject ex, Vector2 position)
    {
        // A setting button toggles its on/off value or selects its language. The alpaca type has
        // no branch here but still sets _first_touch. Any other touched object counts only as a
        // download button in the CONVEX state, which is pushed.
        SettingButton sb = ex.GetComponent<SettingButton>();
        
        if(sb != null){
            if(sb._setting_type == SettingButton.eSETTING_TYPE.VOLUME){
                // Example: a stored volume of ON gives OFF, and any other stored value gives ON.
                int onoff = (d.volume==Data.ON) ? Data.OFF:Data.ON;
                SetVolume(onoff, false);
            }else if(sb._setting_type == SettingButton.eSETTING_TYPE.REVIEW){
                int onoff = (d.review==Data.ON) ? Data.OFF:Data.ON;
                SetReview(onoff, false);
            }else if(sb._setting_type == SettingButton.eSETTING_TYPE.RECOMMEND){
                int onoff = (d.recommend==Data.ON) ? Data.OFF:Data.ON;
                SetRecommend(onoff, false);
            }else if(sb._setting_type == SettingButton.eSETTING_TYPE.LANG_EN){
                SetLang(Data.eLANG.EN, false);
            }else if(sb._setting_type == SettingButton.eSETTING_TYPE.LANG_JA){
                SetLang(Data.eLANG.JA, false);
            }else if(sb._setting_type == SettingButton.eSETTING_TYPE.LANG_KO){
                SetLang(Data.eLANG.KO, false);
            }else if(sb._setting_type == SettingButton.eSETTING_TYPE.LANG_CN){
                SetLang(Data.eLANG.CN, false);
            }
            
            _first_touch = true;
        }else{
            DlButton dl = ex.GetComponent<DlButton>();
            
            if(dl != null && dl._table_state == Table.eTABLE_STATE.CONVEX){
                dl.Push(this);
                _first_touch = true;
            }
        }
    }
    
    /// <summary>
    /// Gets the next to button.
    /// </summary>
    /// <returns>
    /// The next to button.
    /// </returns>
    /// <param name='btn'>
    /// Button.
    /// </param>
    /// <param name='side'>
    /// Side.
    /// </param>
    public SettingButton GetNextToButton(SettingButton btn, ExObject.eSIDE side)
    {
        // Neighbours follow the layout: recommend and alpaca form one pair, and the languages form
        // a row EN, JA, KO, CN. Volume, review, the outer side of each row end, and unknown types
        // all return null.
        if(btn._setting_type == SettingButton.eSETTING_TYPE.VOLUME){
            return null;
        }
        if(btn._setting_type == SettingButton.eSETTING_TYPE.REVIEW){
            return null;
        }
        if(btn._setting_type == SettingButton.eSETTING_TYPE.RECOMMEND){
            if(side == ExObject.eSIDE.LEFT){
                return null;
            }
            return _sb[ALP];
        }
        if(btn._setting_type == SettingButton.eSETTING_TYPE.ALPACA){
            if(side == ExObject.eSIDE.LEFT){
                return _sb[REC];
            }
            return null;
        }
        if(btn._setting_type == SettingButton.eSETTING_TYPE.LANG_EN){
            if(side == ExObject.eSIDE.LEFT){
                return null;
            }
            return _sb[LGJ];
        }
        if(btn._setting_type == SettingButton.eSETTING_TYPE.LANG_JA){
            if(side == ExObject.eSIDE.LEFT){
                return _sb[LGE];
            }
            return _sb[LGK];
        }
        if(btn._setting_type == SettingButton.eSETTING_TYPE.LANG_KO){
            if(side == ExObject.eSIDE.LEFT){
                return _sb[LGJ];
            }
            return _sb[LGC];
        }
        if(btn._setting_type == SettingButton.eSETTING_TYPE.LANG_CN){
            if(side == ExObject.eSIDE.LEFT){
                return _sb[LGK];
            }
            return null;
        }
        return null;
    }
    
    /// <summary>
    /// Callbacks the button on.
    /// </summary>
    /// <param name='sb'>
    /// Sb.
    /// </param>
    public void CallbackButtonOn(SettingButton sb)
    {
        // Review opens its store page with a language code picked by index from d.lang, so the
        // first four values of eLANG must be EN, JA, KO, CN to get the matching code. Recommend
        // going on turns the alpaca button off, and alpaca going on exits it with 100.
        if(_first_touch){
            if(sb._setting_type == SettingButton.eSETTING_TYPE.REVIEW){
                Log("go Review/");
                string[] lang = {"en", "ja", "ko", "zh-tw"};
                Application.OpenURL("market://details?id=com.Renlevel.HappyOink&hl="+lang[(int)d.lang]);                
            }else if(sb._setting_type == SettingButton.eSETTING_TYPE.RECOMMEND){
                _sb[ALP].Off();
            }else if(sb._setting_type == SettingButton.eSETTING_TYPE.ALPACA){
                _sb[ALP].Exit(100);
            }
        }
    }
    
    /// <summary>
    /// Callbacks the button off.
    /// </summary>
    /// <param name='sb'>
    /// Sb.
    /// </param>
    public void CallbackButtonOff(SettingButton sb)
    {
        // Alpaca going off shows the download button. Recommend going off pauses the alpaca button
        // and exits the download button, each only when its state is not NONE.
        if(_first_touch){
            if(sb._setting_type == SettingButton.eSETTING_TYPE.ALPACA){
                _dl.Appear();
            }else if(sb._setting_type == SettingButton.eSETTING_TYPE.RECOMMEND){
                if(_sb[ALP]._table_state != Table.eTABLE_STATE.NONE){
                    _sb[ALP].Pause();
                }
                if(_dl._table_state != Table.eTABLE_STATE.NONE){
                    _dl.Exit();
                }
            }
        }
    }
    
    /// <summary>
    /// Callbacks the button push.
    /// </summary>
    public void CallbackButtonPush()
    {
        // Opens the store page of the recommended app, but only once a touch has happened in this
        // showing.
        if(_first_touch){
            Log("go Recommend.");
            Application.OpenURL("market://details?id=com.Renlevel.Alpaka");
        }
    }

    /// <summary>
    /// Callbacks the button pause.
    /// </summary>
    public void CallbackButtonPause()
    {
        if(_first_touch){
        }
    }
}
