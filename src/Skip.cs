/*
 * Shows a blinking skip button in the view and reports a completed tap on it to the PigManager.
 * Instance creates it from a prefab and places it near the screen's bottom-right corner. Nothing
 * runs until StartSkip supplies the manager and the sprite. After that, Update blinks the sprite
 * and looks for a press and release on the same object.
 */
using UnityEngine;

/// <summary>
/// skip.
/// </summary>
public class Skip : Module
{
    /// <summary>
    /// The fade-out lasts this many seconds, and the fade-in lasts 2.5 times as long.
    /// </summary>
    private const float LIMIT_TIME = 1.0f;
    
    private bool running;
    private PigManager _pm;
    private SpriteRenderer _sprite;
    private float _elapsed_time;
    private bool _touching;
    /// <summary>
    /// 1 while fading in, 0 while fading out.
    /// </summary>
    private int _alpha = 1;
    
    /// <summary>
    /// Instance
    /// </summary>
    /// <returns>The skip.</returns>
    public static Skip Instance()
    {
        GameObject skip_obj = Instantiate(Resources.Load("prefab/Skip")) as GameObject;
        Skip skip           = skip_obj.GetComponent<Skip>();
        
        // Local scale is saved before reparenting because assigning a parent keeps the world scale
        // and changes the local scale. It is then restored with z set to 1.
        Vector2 skip_scale_tmp = skip.transform.localScale;
        Vector3 skip_pos_tmp   = skip.transform.localPosition;
        skip.transform.parent  = Utils.ViewObj().transform;
        skip.transform.localScale = new Vector3(skip_scale_tmp.x, skip_scale_tmp.y, 1.0f);
        
        // Screen point (width, 0) is the bottom-right corner. The button sits at 70% of its local
        // x and 90% of its local y, keeping the prefab's z.
        Vector2 max = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0.0f));
        max = Utils.InverseToLocalPosition(max);
        skip.transform.localPosition = new Vector3(max.x * 0.7f, max.y * 0.9f, skip_pos_tmp.z);
        
        return (skip);
    }

    private void Update()
    {
        if(running){
            BlinkSkipText();
            Touch();
        }
    }
    
    /// <summary>
    /// Blinks the text.
    /// </summary>
    private void BlinkSkipText()
    {
        _elapsed_time += Time.deltaTime;
        
        // With LIMIT_TIME at 1, the fade-in raises alpha with elapsed time and ends at 2.5 s. The
        // fade-out lowers alpha from 1 and ends after 1 s, and both phases reset the timer when
        // they end.
        if(_alpha > 0){
            float alpha = _elapsed_time / LIMIT_TIME;
            _sprite.color = new Color(0.85f, 0.85f, 0.85f, alpha);
            if(alpha >= LIMIT_TIME * 2.5f){
                _elapsed_time = 0f;
                _alpha = 0;
            }
        }else{
            float alpha = 1.0f - _elapsed_time / LIMIT_TIME;
            _sprite.color = new Color(0.85f, 0.85f, 0.85f, alpha);    
            if(alpha <= 0f){
                _elapsed_time = 0f;
                _alpha = 1;
            }
        }
    }
    
    /// <summary>
    /// Touch this instance.
    /// </summary>
    private bool Touch()
    {
        // A tap counts only if the press starts on a Skip object in the UI layer and the release
        // is also over one. Releasing anywhere else just clears _touching.
        if(Input.GetMouseButtonDown(0)) {
            _touching = false;
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GameObject touch_object = Utils.GetObject(pos, 1 << LayerMask.NameToLayer("UI"));
            if(touch_object != null && touch_object.GetComponent<Skip>() != null){
                _touching = true;
            } 
        }
        else if(Input.GetMouseButtonUp(0) && _touching) {
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GameObject touch_object = Utils.GetObject(pos, 1 << LayerMask.NameToLayer("UI"));
            if(touch_object != null && touch_object.GetComponent<Skip>() != null){
                _pm.Skipped();
            } 
            _touching = false;
        }
        return false;
    }
    
    /// <summary>
    /// Starts the skip.
    /// </summary>
    public void StartSkip(PigManager pm)
    {
        // Update does nothing until this runs, because it sets _pm and _sprite, which Update
        // relies on.
        _pm       = pm;
        _sprite   = GetComponent<SpriteRenderer>();
        running   = true;
    }
}
