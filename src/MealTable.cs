/*
 * Runs a food-picking table: seven child food buttons are typed, linked into a chain and shown,
 * and the picked food is carried on a small pedestal table. Start wires the components and leaves
 * the table stopped. Appear starts it and decides whether food can be taken; Exit hides it and
 * stops it again. While running, FixedUpdate recycles buttons across the scroll edges and rechecks
 * whether food is available, and on each fixed step it keeps the pedestal under the held food. A
 * second pick is parked in _reserve_food until the pedestal has sunk, and ReservePedestal then
 * makes it current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 弁当テーブルクラス
public class MealTable : Table
{
	/// <summary>
	/// Indexes into _sprite_line and _cb_line. Start fills those slots in child order, so the
	/// status_label children under Line must come in the order top, bottom, left, right for
	/// IsValidSetFood to read the right edges.
	/// </summary>
	public const int LINE_T = 0;
	public const int LINE_B = 1;
	public const int LINE_L = 2;
	public const int LINE_R = 3;

	private FoodManager _fm;						// 通知管理
	private Script_SpriteStudio_Root _sprite_text;	// スプライトスタジオ
	private bool _enable_scroll;					// スクロールの可否
	private bool _enable_food;						// 食べ物の可否
	public FoodButton _current_food;				// 食べ物
	/// <summary>
	/// Keeps the released food so the pedestal goes on following it while it sinks; ReservePedestal
	/// clears it once the pedestal is concave.
	/// </summary>
	public FoodButton _prev_food;					// 食べ物離し直後に参照を保持する場合に使用
	public FoodButton _reserve_food;				// 予約された食べ物
	private ArrayList _food_list = new ArrayList();	// 食品リスト
	private TableMini _pedestal;					// 置台(のテーブル)
	/// <summary>
	/// FixedUpdate compares this with 5, resets it to 0 and then increments it, so while scrolling
	/// is enabled the edge swap is checked every fifth running step.
	/// </summary>
	private int _swap_count;						// スクロール交換までのカウンター
	/// <summary>
	/// Works the same way with 10, so food availability is rechecked every tenth running step.
	/// </summary>
	private int _food_count;						// 食べ物判定までのカウンター
	private Script_SpriteStudio_Root[] _sprite_line = new Script_SpriteStudio_Root[4];
	private Library_SpriteStudio.Control.ColorBlendOverwrite[] _cb_line = new Library_SpriteStudio.Control.ColorBlendOverwrite[4];

	// 初期化
	void Start ()
	{
		// Indexes _zorder._z_pos in SetZPosition; the pedestal is given the same value.
		this.no = 74;
		this.COLLIDER_Y_OFFSET = 8;
		
		// 開始準備
		_start();
		
		// コンポーネントを取得
		_fm = this.gameObject.GetComponent<FoodManager>();
		_type = eBUTTON.MEAL;
		_current_food = null;
		_reserve_food = null;
		_prev_food = null;

		// サブオブジェクトのコンポーネントを取得
		_sprite_text = Utils.GetChildSpriteStudioRoot(this.gameObject,"food_text");
        _sprite_text.transform.parent = _sprite[0].transform;
        _sprite_text.transform.localPosition = new Vector3(_sprite_text.transform.localPosition.x,_sprite_text.transform.localPosition.y,-1.0f);
		GameObject line = this.transform.FindChild("Line").gameObject;
		// GetComponentInChildren returns Line's own Transform, so the loop walks Line's direct
		// children.
		Transform t_child = line.GetComponentInChildren<Transform>();
		int n = 0;
		foreach(Transform child in t_child)
		{
			// ライン
			if(child.gameObject.name == "status_label")
			{
				// Each status_label child fills the next of the four slots.
				_sprite_line[n] = Library_SpriteStudio.Utility.Parts.RootGetChild(child.gameObject);
				_cb_line[n] = _sprite_line[n].DataGetColorBlendOverwrite();
				n++;
			}
		}
		
		// 指示対象としてゲームオブジェクトを登録
		SetNotification(_fm);
		
		// 食べ物リストを作成
		SetFoodList();

		// 置き台のテーブル作成
		_pedestal = this.transform.FindChild("Pedestal").gameObject.GetComponent<TableMini>();
		_pedestal.no = 74;
		_pedestal._type = eBUTTON.NONE;
		_pedestal.SetNotification(_fm);
		_pedestal.transform.parent = _sprite[0].transform;
		
		// 視点移動の画面外指示を外す
		LOOKIN_POS[2] = new Vector2(-100f, int.MaxValue);
		LOOKIN_POS[5] = new Vector2(-100f, int.MaxValue);
		LOOKIN_POS[4] = new Vector2(-100f, int.MaxValue);

		// 開始時は食べ物かどうかの判定も外す
		_enable_food = false;

		// とりあえずカウンターを更新しておく
		_fm.InitNotifyValue(_food_list.Count + 2);

		// 会話中はテーブルも動かさないので止める
		running = false;
	}

	// 食べ物リストを作成
	void SetFoodList()
	{
		// EnableFood calls this again, so the list is cleared and rebuilt in hierarchy order. This
		// also undoes any rotation left by scrolling.
		if(_food_list.Count > 0){
			_food_list.Clear();
		}

		// 食べ物リストの作成
		Data.eFOOD_TYPE[] t_food_list = {Data.eFOOD_TYPE.GRAPE,Data.eFOOD_TYPE.ORANGE,Data.eFOOD_TYPE.BAIT,Data.eFOOD_TYPE.GRASS,Data.eFOOD_TYPE.STRAWBERRY,Data.eFOOD_TYPE.FISH,Data.eFOOD_TYPE.APPLE};
		// The table's own Transform, so only direct children named food are found. The n-th one in
		// hierarchy order gets the n-th type in the array above.
		Transform t_child = this.gameObject.GetComponentInChildren<Transform>();
		int n = 0;
		foreach(Transform child in t_child)
		{
			// 食品
			if(child.gameObject.name == "food")
			{
				FoodButton t_button = child.gameObject.GetComponent<FoodButton>();
				t_button._type = t_food_list[n++];
				_food_list.Add( t_button );
				t_button.transform.localPosition = new Vector3(t_button.transform.localPosition.x,t_button.transform.localPosition.y,-10.0f);
			}
		}
		
		// 繋げる
		FoodButton prev = null;
		FoodButton next = null;
		// Each button gets its neighbours; the first has no prev and the last no next.
		for(int l = 0; l < _food_list.Count; l++){
			prev = null;
			next = null;
			FoodButton t_button = (FoodButton)_food_list[l];
			if(l > 0){
				prev = (FoodButton)_food_list[l-1];
			}
			if(l < _food_list.Count - 1){
				next = (FoodButton)_food_list[l+1];
			}
			t_button.Init(_fm,prev,next);
		}
		
		// スクロールできるかどうか
		_enable_scroll = false;
		// Scrolling is turned on only if the first food lies left of 20 units inside the left
		// edge, or the last lies right of 20 units inside the right edge.
		FoodButton t_food_left = (FoodButton)_food_list[0];
		FoodButton t_food_right = (FoodButton)_food_list[_food_list.Count-1];
		if(Utils.InverseToLocalPosition(t_food_left.transform.position).x < AreaLimit._screen_left + 20){
			_enable_scroll = true;
		}
		if(Utils.InverseToLocalPosition(t_food_right.transform.position).x > AreaLimit._screen_right - 20){
			_enable_scroll = true;
		}
	}

	// 初期化
	protected override void Init()
	{
		base.Init ();
		// Hides the text and the four line sprites and stops the line animations.
		Cleanup();
	}
	// クリーンナップ
	public void Cleanup()
	{
		_sprite_text.HideSetForce(_sprite_text.IDGetParts("parts"),true,true);
		for (int n = 0; n < _sprite_line.Length; n++)
		{
			_sprite_line[n].AnimationStop();
			_sprite_line[n].HideSetForce(_sprite_line[n].IDGetParts("parts"),true,true);
		}
	}

	// zode を再設定
	protected override void SetZPosition( float z_offset )
	{
		// Depth is updated only while running and while the table is not in the NONE state.
		if( (_table_state != eTABLE_STATE.NONE) && running )
		{
			this.transform.localPosition = new Vector3(
				this.transform.localPosition.x,
				this.transform.localPosition.y,
				_zorder._z_pos[this.no] + z_offset );
		}
	}

	// 処理
	public void FixedUpdate ()
	{
		// 親クラスの処理
		base.FixedUpdate();
		
		// ゲームオブジェクトが有効な場合に実行
		if(running)
		{
			// スクロールの交換
			if(_enable_scroll && _swap_count == 5)
			{
				// A button is recycled only after it is 30 units past a screen edge, beyond the
				// 20-unit margin that turns scrolling on. The leftmost button moves to the tail,
				// or else the rightmost moves to the head, so at most one button moves per check.
				FoodButton l_food = (FoodButton)_food_list[0];
				FoodButton r_food = (FoodButton)_food_list[_food_list.Count-1];
				if(Utils.InverseToLocalPosition(l_food.transform.position).x < AreaLimit._screen_left - 30){
					_food_list.Remove( l_food );
					_food_list.Add( l_food );
					l_food.SwapTail( r_food );
				}else if(Utils.InverseToLocalPosition(r_food.transform.position).x > AreaLimit._screen_right + 30){
					_food_list.Remove( r_food );
					_food_list.Insert(0, r_food );
					r_food.SwapTop( l_food );
				}
				_swap_count = 0;
			}
			_swap_count++;

			// 取得可能な食べ物かどうかの判定
			if(_food_count == 10)
			{
				bool t_enable = IsValidFood();
				// Effects run only when availability changes. Becoming available raises the table
				// and shows the food; becoming unavailable sinks it, sends the pedestal out and
				// hides the food.
				if(t_enable != _enable_food){
					SetFoodText(t_enable);
					if(t_enable)
					{
						Convex(COLOR_MEAL_TABLE,COLOR_MEAL_TABLE,COLOR_MEAL_TABLE_SIDE,COLOR_MEAL_SHADOW,20,10,20);
                        SetButtonAnimation(eSIDE_COLOR.DARK_WHITE);
						EnableFood();
					}else
					{
						Concave(COLOR_MEAL_TABLE_SIDE,COLOR_MEAL_TABLE,COLOR_MEAL_TABLE_SIDE,COLOR_MEAL_SHADOW,0,100);
                        SetButtonAnimation(eSIDE_COLOR.DARK_WHITE);
						_pedestal.Exit(100);
						DisableFood();
					}
				}
				_enable_food = t_enable;
				_food_count = 0;
			}
			
			// ライン部の色を調整
			if(_current_food != null)
			{
				// Color times a float scales all four channels, alpha included, so white gives
				// (0.95, 0.95, 0.95, 0.95). This is applied to the lines as a multiply.
				Color l_color = _pm.GetBgColor() * 0.95f;
				for (int n = 0; n < _sprite_line.Length; n++)
				{
					_cb_line[n].SetOverall(Library_SpriteStudio.KindColorOperation.MUL,ref l_color);
				}
			}
			
			_food_count++;
		}
		
		// 予約された食べ物を移動対象にする
		ReservePedestal();

		// 食べ物のy軸位置を置台を基準に補正する
		if(_current_food != null)
		{
			// Runs whether or not the table is running. The pedestal's y shift is added to the
			// food so it rides the pedestal, and the pedestal's x is moved under the food in
			// _sprite[0]'s local space.
			Vector2 t_diff = _pedestal.GetDiff(this.transform);
			_current_food.transform.localPosition = new Vector3(
				_current_food.transform.localPosition.x,
				_current_food.transform.localPosition.y + t_diff.y,
				_current_food.transform.localPosition.z);
			_pedestal.transform.localPosition = new Vector3(
				_sprite[0].transform.InverseTransformPoint(_current_food.transform.position).x,
				_pedestal.transform.localPosition.y,
				-1
				);
		}else if(_prev_food != null)
		{
			Vector2 t_diff = _pedestal.GetDiff(this.transform);
			_prev_food.transform.localPosition = new Vector3(
				_prev_food.transform.localPosition.x,
				_prev_food.transform.localPosition.y + t_diff.y,
				_prev_food.transform.localPosition.z);
			_pedestal.transform.localPosition = new Vector3(
				_sprite[0].transform.InverseTransformPoint(_prev_food.transform.position).x,
				_pedestal.transform.localPosition.y,
				-1
				);
		}
	}

	// 予約された食べ物を移動対象にする
	void ReservePedestal(){
		// Waits until the pedestal has fully sunk. SetCurrentFood then raises it again under the
		// new food.
		if(_reserve_food != null && _pedestal._table_state == eTABLE_STATE.CONCAVE){
			SetCurrentFood(_reserve_food);
			_prev_food = null;
			_reserve_food = null;
		}
	}

	// 飛び出し開始前処理
	protected override void OnPreConvex()
	{
		// 親クラス処理
		base.OnPreConvex();

		// 飛び出しアニメーションを再生中のみ表示する
		if(_table_state == eTABLE_STATE.CONVEX)
		{
			// The food text is unhidden only when the table is entering the CONVEX state.
			_sprite_text.HideSetForce(_sprite_text.IDGetParts("parts"),false,true);
		}
	}
	// 退出処理
	protected override void OnExit()
	{
		// 親クラス処理
		if(DiffSurface() < 2.0f){
			this.transform.localPosition = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,4000.0f);
		}
		base.OnExit();
	}

	// 食品ボタンを押した
	public void TouchButton(Table t, Vector2 position)
	{
		// 食べ物に接触しているかどうかを判定する
		if(_enable_food)
		{
			// There are three cases. With nothing held, the food is placed directly. While a swap
			// is pending, only the reservation changes. When a different food is held, the
			// pedestal sinks, the held food becomes _prev_food and the new one is reserved.
			// Touching the held food, or a food not in NORMAL state, does nothing. Only the first
			// overlapping button counts.
			for (int n = 0; n < 7; n++)
			{
				FoodButton t_food = (FoodButton)_food_list[n];
				if(t_food._box_collider.OverlapPoint( position ))
				{
					if(t_food._food_state == FoodButton.eFOOD_STATE.NORMAL){
						if(_current_food == null && _prev_food == null){
							SetCurrentFood( t_food );
							SetFoodText(true);
						}else if(_reserve_food != null){
							// 遷移中の場合は予約だけ差し替える
							_reserve_food = t_food;
						}else if(_current_food != t_food){
							_pedestal.Concave(COLOR_MEAL_TABLE_SIDE,COLOR_MEAL_TABLE,COLOR_MEAL_TABLE_SIDE,COLOR_MEAL_SHADOW,0,100);
							_pedestal.SetButtonAnimation(eSIDE_COLOR.DARK_WHITE);
							_prev_food = _current_food;
							_reserve_food = t_food;
							_current_food = null;
						}
					}
					break;
				}
			}
		}
	}
	
	// 食べ物を設置する
	void SetCurrentFood( FoodButton fb ){
		_current_food = fb;
		// Raises the pedestal, then shows and tints the four line sprites.
		_pedestal.Convex(COLOR_MEAL_TABLE,COLOR_MEAL_TABLE_SIDE,COLOR_MEAL_TABLE_SIDE,COLOR_MEAL_SHADOW,20,5,20);
		Color l_color = _pm.GetBgColor() * 0.95f;
		for (int n = 0; n < _sprite_line.Length; n++)
		{
			_sprite_line[n].HideSetForce(_sprite_line[n].IDGetParts("parts"),false,true);
			_cb_line[n].SetOverall(Library_SpriteStudio.KindColorOperation.MUL,ref l_color);
		}
	}

	// 取得可能な食べ物かどうかの判定
	bool IsValidFood(){
		// Food is available if a friend is running and the season's animal has an empty stomach
		// (summer: chick or duck; autumn: rabbit or bambi; winter: penguin). It is also available
		// if milk is not 100 and the parent pig is neither feeding nor sleeping.
		if(_pm.IsRunningFriend()){
			if(d.season == Data.eSEASON.SUMMER){
				if(d.stomach[(int)Data.eSON.CHICK] == 0){
					return true;
				}else if(d.stomach[(int)Data.eSON.DUCK] == 0){
					return true;
				}
			}else if(d.season == Data.eSEASON.AUTUMN){
				if(d.stomach[(int)Data.eSON.RABBIT] == 0){
					return true;
				}else if(d.stomach[(int)Data.eSON.BAMBI] == 0){
					return true;
				}
			}else if(d.season == Data.eSEASON.WINTER){
				if(d.stomach[(int)Data.eSON.PENGUIN] == 0){
					return true;
				}
			}
		}
		if(d.milk != 100 && _pm._parent_pig._state != ExObject.eSTATE.FEED && _pm._parent_pig._state != ExObject.eSTATE.SLEEP){
			return true;
		}
		return false;
	}
	
	// 食べ物テキストを設定する
	void SetFoodText(bool enable){
		int number = Utils.AnimationNo(_sprite_text,"run");
		// Part numbers within each language's group of three: 0 is available with nothing held, 1
		// is a food held, 2 is unavailable. For example, lang 2 uses parts 6, 7 and 8.
		int offset = (int)d.lang * 3;	// 言語毎に３つのパーツが用意されている
		if(enable){
			Log(_current_food);
			if(_current_food == null){
				Utils.AnimationPlay(_sprite_text,number,1,0,1.0f,Script_SpriteStudio_Root.PlayStyle.NO_CHANGE,null,0+offset,"_start",0+offset);
			}else{
				Log(_current_food);
				Utils.AnimationPlay(_sprite_text,number,1,0,1.0f,Script_SpriteStudio_Root.PlayStyle.NO_CHANGE,null,1+offset,"_start",1+offset);
			}
		}else{
			Utils.AnimationPlay(_sprite_text,number,1,0,1.0f,Script_SpriteStudio_Root.PlayStyle.NO_CHANGE,null,2+offset,"_start",2+offset);
		}
	}

	// 食べ物をON状態に
	void EnableFood(){
		// Resets every button, then rebuilds the list so the indices match the hierarchy again.
		// The middle button gets the smallest Visible value and each pair further out a larger
		// one.
		for (int n = 0; n < 7; n++)
		{
			FoodButton t_food = (FoodButton)_food_list[n];
			t_food.SetDefault();
		}
		SetFoodList();
		((FoodButton)_food_list[3]).Visible(5);		// 草・３番目
		((FoodButton)_food_list[2]).Visible(10);		// 餌・２番目
		((FoodButton)_food_list[4]).Visible(10);		// ベリー・４番目
		((FoodButton)_food_list[1]).Visible(15);		// オレンジ・１番目
		((FoodButton)_food_list[5]).Visible(15);		// 魚・５番目
		((FoodButton)_food_list[0]).Visible(20);		// グレープ・０番目
		((FoodButton)_food_list[6]).Visible(20);		// アップル・６番目
	}

	// 食べ物をOFF状態に
	void DisableFood(){
		for (int n = 0; n < 7; n++)
		{
			FoodButton t_food = (FoodButton)_food_list[n];
			t_food.Invisible();
			_current_food = null;
		}

		// ライン部を隠す
		for (int n = 0; n < _sprite_line.Length; n++)
		{
			_sprite_line[n].HideSetForce(_sprite_line[n].IDGetParts("parts"),true,true);
		}
	}

	// テーブルを出現させる
	public void Appear()
	{
		// 出現させるゲームオブジェクト
		this.gameObject.SetActive( true );
		
		// 通知数を初期化
		_fm.InitNotifyValue(0);

		// The notify value is reset to 0 here, while Start and Exit set it to the food count plus
		// 2.
		_enable_food = IsValidFood();

		if(_enable_food){
			// 食べ物を出す
			Convex(_pm.GetBgColor(),COLOR_MEAL_TABLE,COLOR_MEAL_TABLE_SIDE,COLOR_MEAL_SHADOW,20,10,20);
            SetButtonAnimation(eSIDE_COLOR.DARK_WHITE);
			EnableFood();
		}else{
			Concave(_pm.GetBgColor(),COLOR_MEAL_TABLE,COLOR_MEAL_TABLE_SIDE,COLOR_MEAL_SHADOW,0,100);
            SetButtonAnimation(eSIDE_COLOR.DARK_WHITE);
			// When food is unavailable, the text is still shown so it can display the unavailable
			// part.
			_sprite_text.HideSetForce(_sprite_text.IDGetParts("parts"),false,true);
		}
		SetFoodText( _enable_food );
		
		// テーブルを動かす
		running = true;
	}

	// テーブルを隠す
	public void Exit()
	{
		_sprite_text.HideSetForce(_sprite_text.IDGetParts("parts"),true,true);

		// 通知数を初期化
		_fm.InitNotifyValue(_food_list.Count+2);	// 繋がれたボタンの数と、Exit/TouchOutsideTableの２つ
		// The pedestal and the table are sent out before the food is hidden and the table stops
		// running.
		_pedestal.Exit(100);
		base.Exit(20);
		DisableFood();
		
		// 会話中はテーブルも動かさないので止める
		running = false;
	}

	// スクロール処理
	public void Scroll( float distance ){
		// Buttons move only when scrolling was enabled, while StopScroll reaches every button in
		// any case.
		if(_enable_scroll){
			for (int n = 0; n < _food_list.Count; n++)
			{
				FoodButton t_food = (FoodButton)_food_list[n];
				t_food.Scroll(distance);
			}
		}
	}

	// スクロール停止処理
	public void StopScroll(){
		for (int n = 0; n < _food_list.Count; n++)
		{
			FoodButton t_food = (FoodButton)_food_list[n];
			t_food.StopScroll();
		}
	}

	// 位置を変換する
	public Vector2 InverseToLocal(Vector2 position){
		// The Vector2 widens to a Vector3 with z 0, and the resulting z is dropped.
		Vector3 local = this.transform.InverseTransformPoint(position);
		return new Vector2(local.x,local.y);
	}

	// 位置が食品楯の有効範囲内かどうかを判定する
	public bool IsValidSetFood(Vector2 pos){
		// Returns true only when pos is strictly inside the box whose x bounds come from the left
		// and right lines and whose y bounds come from the bottom and top lines, each converted
		// with Utils.InverseToLocalPosition. Later edges are converted only after the earlier
		// tests pass.
		Vector2 line_l = Utils.InverseToLocalPosition(_sprite_line[LINE_L].transform.position);
		if(pos.x > line_l.x){
			Vector2 line_r = Utils.InverseToLocalPosition(_sprite_line[LINE_R].transform.position);
			if(pos.x < line_r.x){
				Vector2 line_b = Utils.InverseToLocalPosition(_sprite_line[LINE_B].transform.position);
				if(pos.y > line_b.y){
					Vector2 line_t = Utils.InverseToLocalPosition(_sprite_line[LINE_T].transform.position);
					if(pos.y < line_t.y){
						return true;
					}
				}
			}
		}
		return false;
	}

	// 餌のアンロック
	public void FoodUnlock( Data.eFOOD_TYPE food ){
		for (int n = 0; n < _food_list.Count; n++)
		{
			FoodButton fb = (FoodButton)_food_list[n];
			// Only the first button with a matching type is unlocked.
			if(fb._type == food){
				fb.Unlock();
				break;
			}
		}
	}
}
