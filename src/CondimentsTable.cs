/*
 * Slides the condiment table sideways with iTween between its starting position and two
 * screen-based positions. The "hide" position is 40 pixels past the right edge of the screen, and
 * EnterABitOnScreen uses it. The "show" position is 10% of the camera width inside that edge. Each
 * target is a screen x value turned into world space through tableCamera, and only that x is
 * taken. Input stays off until the first slide-in completes, and touches are then forwarded as
 * OnCondimentTableTouch. tableOnScreen is set true only by TableAppearOnScreen.
 */
using UnityEngine;

public class CondimentsTable : MonoBehaviour
{
		public Camera tableCamera;

		public delegate void CondimentTableHandler();

		public event CondimentTableHandler OnCondimentTableTouch;

		bool tableOnScreen;
		
		//桌子的初始位置是离屏幕很远的右边		
		Vector3 initialPosition;
		
		/// <summary>
		/// This is a number of pixels added to Screen.width, so the hide target lies just beyond
		/// the right edge.
		/// </summary>
		float hideScreenSize = 40;
			
		float showScreenSize;
		
		float showPerc = 0.1f;
		
		AudioSource slideSound;
		
		void Start ()
		{
			initialPosition = transform.position;
			
			GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
			// The detector stays off until OnTableReady runs at the end of the enter tween, so
			// touches during the slide are ignored.
			GetComponent<UnityInputDetectorBehaviour>().enabled = false;
			
			slideSound = transform.FindChild("SlideSound").audio;
				
			GetCondimentDistance();
		}
		
		public void EnterABitOnScreen()
		{
            slideSound.Play();
			
			StopHintAnimation();
            //将渐渐在屏幕外面消失的动画给停止了
			iTween.StopByName(gameObject, "LeaveFromABitOnScreen");			
            //将渐渐在屏幕出现出来的动画开始
			iTween.MoveTo(gameObject,iTween.Hash("name", "enterABitOnScreen", "easetype", iTween.EaseType.easeOutCubic, "position", GetHidePosition(), "oncompletetarget", gameObject, "oncomplete", "OnTableReady", "time", .5f));
		}
		
		void OnTableReady()
		{
			GetComponent<UnityInputDetectorBehaviour>().enabled = true;
		}
		
		public void LeaveScreen()
		{
			StopHintAnimation();
			
			// Stopping the opposite named tween first keeps two MoveTo tweens from driving the
			// position at the same time. The same pairing is used in TableAppearOnScreen and
			// TableLeaveScreen.
			iTween.StopByName(gameObject, "enterABitOnScreen");			
			iTween.MoveTo(gameObject,iTween.Hash("name", "LeaveFromABitOnScreen", "easetype", iTween.EaseType.easeOutCubic, "position", initialPosition, "time", .5f));		
			
			tableOnScreen = false;		
		}

		public void PlayHintAnimation()
		{
			GetComponentInChildren<Animation>().Play();
		}
		
		public void StopHintAnimation()
		{
			GetComponentInChildren<Animation>().Stop();		
		}
			
		public bool TableIsOnScreen()
		{
			return tableOnScreen;
		}
		
		public void TableAppearOnScreen()
		{
			slideSound.Play();
			
			StopHintAnimation();
			
			tableOnScreen = true;
			
			iTween.StopByName(gameObject, "condtabledissappear");
			iTween.MoveTo(gameObject,iTween.Hash("name", "condtableappear", "easetype", iTween.EaseType.easeOutCubic, "position", GetShowPosition(), "time", 1f));
		}
		
		public void TableLeaveScreen()
		{
			slideSound.Play();
			
			tableOnScreen = false;
			
			iTween.StopByName(gameObject, "condtableappear");			
			iTween.MoveTo(gameObject,iTween.Hash("name", "condtabledissappear", "easetype", iTween.EaseType.easeOutCubic, "position", GetHidePosition(), "time", 1f));
		}
		
		void OnTouch (UnityInputDetectorTouch touch)
		{
			// This check avoids calling the event when nothing has subscribed.
			if(OnCondimentTableTouch != null)
				OnCondimentTableTouch();
		}
		
		//将屏幕的显示区域转化成三维世界的x坐标
		Vector3 GetHidePosition()
		{
				Vector3 position = new Vector3();
				
				float pXPos = Screen.width + hideScreenSize;
				
				// From the converted point, only x is kept; it is combined with the table's
				// current position, so y and z are not moved by these targets.
				position = tableCamera.ScreenToWorldPoint(new Vector3(pXPos, 0, 0));
				
				position = Vector3Helper.ModifyX(transform.position, position.x);

                //返回一个位置坐标
				return position;
		}
		
		Vector3 GetShowPosition()
		{
				Vector3 position = new Vector3();
				
				float pXPos = Screen.width + showScreenSize;
				
				position = tableCamera.ScreenToWorldPoint(new Vector3(pXPos, 0, 0));
				
				position = Vector3Helper.ModifyX(transform.position, position.x);
					
				return position;
		}
		
		//调料架出现时的位置
		void GetCondimentDistance()
		{
				// The value is negative, so the show target sits inside the right edge. For
				// example, a pixelWidth of 1000 gives -100, and the target becomes Screen.width -
				// 100 pixels.
				showScreenSize = -(tableCamera.pixelWidth * showPerc);
		}
}
