/*
 * Splash-scene loader. Start picks a Chinese or default loading-word sprite from the system
 * language, then half a second later starts a coroutine that loads nextSceneName asynchronously
 * with activation held back. The coroutine raises the displayed percentage one step per frame
 * through SetLoadingPercentage. It lets the scene activate only after the display reaches 100.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;//场景名管理系统，引擎是5.3以上要开启
using System.Collections;

public class StartLoading : MonoBehaviour {

	private AsyncOperation async;
	public string nextSceneName;
	public Image LoadingImage;
	public Text LoadingText;
	public Image loadingword;

	int itime;

	void Start () {
		testLangu ();
		Invoke ("LoadNextScence", 0.5f);
	}

	void testLangu(){
		string testlan = Application.systemLanguage.ToString();
		if (testlan.StartsWith("Chinese")) {
			loadingword.sprite = Resources.Load<Sprite> ("LoadWord/loading_word_c");
		}else{
			loadingword.sprite = Resources.Load<Sprite> ("LoadWord/loading_word");
		};
	}

	void OnDestroy(){ 
		async = null;
	}
	
	void LoadNextScence () {
		StartCoroutine(loadScene());
		
	}
	
	IEnumerator loadScene()
	{
		int displayProgress = 0;
		int toProgress = 0;
		AsyncOperation op= SceneManager.LoadSceneAsync(nextSceneName);
		op.allowSceneActivation=false;
		
		// With activation disabled, Unity's reported progress stops at 0.9. The display therefore
		// runs in three phases: up to 30 while progress is below 0.3, then following progress*100
		// while it is strictly between 0.3 and 0.9, then on to 100.
		while (op.progress < 0.3f)
		{
			toProgress = 30;
			while (displayProgress < toProgress){						
				itime++;
				// The inner loop only yields on every fifth pass, when the counter wraps, so this
				// phase still climbs one percent per frame.
				if( itime >=5 ){
					itime=0;
					++displayProgress;
					SetLoadingPercentage(displayProgress);
					yield return new WaitForEndOfFrame();
				}
			}
			yield return new WaitForEndOfFrame();
		}
		
		while (op.progress < 0.9f && op.progress >0.3f)
		{
			toProgress = (int)(op.progress*100);
			while (displayProgress < toProgress){
				++displayProgress;
				SetLoadingPercentage(displayProgress);
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForEndOfFrame();
		}
		
		toProgress = 100;
		while (displayProgress < toProgress){
			++displayProgress;
			SetLoadingPercentage(displayProgress);
			yield return new WaitForEndOfFrame();
		}
		
		//为true等待加载场景
		op.allowSceneActivation=true;
	}
	
	public void SetLoadingPercentage(int DisplayProgress)
	{
		LoadingImage.fillAmount = DisplayProgress*0.01f;
		LoadingText.text = DisplayProgress.ToString()+"%";
	}

}
