/*
 * Runs a step-by-step training sequence. Each Ques method is a question button that advances only
 * when the shared index holds the previous step's value; otherwise it shows tipLabel as a hint. A
 * passing step disables its question collider, moves index on, and either swaps voice clips or
 * starts a coroutine. Such a coroutine slides UIleft in, plays timed animation takes, slides it
 * back, shows a result sprite and plays the next voice. Steps three and five wait for gesture
 * calls gated by the shoushi hints, and after index reaches 10 SubMit branches on the typed
 * answer.
 */
using UnityEngine;
using System.Collections;

public class QuestionPanel : MonoBehaviour {

	public UILabel tipLabel;
	public UILabel tenMessage;
	/// <summary>
	/// Question hit boxes, read at indices 0 to 8 and 10, so at least eleven entries are needed.
	/// </summary>
	public GameObject[] timuBox;
	/// <summary>
	/// Result marks, indices 0 to 9; Start hides all of them, and each is shown when its step
	/// finishes.
	/// </summary>
	public UISprite[] sprites;
	public GameObject SubBtn;

	/// <summary>
	/// Step counter starting at 0. Passing steps set it to 1, 2, 3, 4, 5, 7, 8, 9 and 10 in turn; 6
	/// is never used because QuesSix jumps from 5 to 7.
	/// </summary>
	int index ;

	public TweenPosition UIleft;
	public Animation donghua1;
	public Animation donghua2;
	public Transform macamera;
	public Transform SpherePos;
	public GameObject LightMa;
	public GameObject PreFire ;
	public GameObject electricity;
	public Transform huoparent;
	public GameObject tuichu;

	/// <summary>
	/// Voice clips, played at indices 0 to 10, so at least eleven are needed.
	/// </summary>
	public AudioSource[] yuyints;
	public GameObject[] shoushi;

	void Start () {
		yuyints[0].Play();

		donghua1.Play ();
		// Holds the first take at speed 0 so the scene stays still until IEstep1 resumes it after
		// its 3 s wait.
		donghua1["Take 001"].speed = 0;

		// Every question starts clickable; each step disables its own collider once passed, so it
		// can't be clicked again.
		for(int i =0;i<timuBox.Length;i++)
		{
			timuBox[i].GetComponent<BoxCollider>().enabled = true;
		}

		for(int i = 0 ;i<sprites.Length;i++)
		{
			sprites[i].gameObject.SetActive(false);
		}
	}
	
	void Update () {
		// Escape quits the built application; in the editor Application.Quit has no effect.
		if(Input.GetKeyUp(KeyCode.Escape))
		{

			Application.Quit ();
		}
	}

	/// <summary>
	/// 核对铭牌。
	/// </summary>
	public void QuesOne()
	{
		tipLabel.gameObject.SetActive(false);

		// The first step needs no earlier step, so it always passes.
		index = 1;
		timuBox[0].GetComponent<BoxCollider>().enabled = false;
		// The coroutine is started by name, so renaming IEstep1 makes this call find nothing at
		// runtime; the same holds for every string-based StartCoroutine and Invoke here.
		StartCoroutine("IEstep1");
	}
	/// <summary>
	/// kaimenTurn gates the gesture handlers. OnGestureTriggered and kaimen5 act only while it is
	/// false, and kaimen acts only while it is true. IEstep1 and IEstep5 clear it, and IEstep3 sets it.
	/// Each handler also needs its own hint (shoushi[0], [1] or [3]) showing, so it acts once.
	/// </summary>
	bool kaimenTurn =true;
	public IEnumerator IEstep1()
	{
		UIleft.PlayForward();
		Mcammove.Self.MoveTran(0,1,1.5f);

		yield return new WaitForSeconds(3);

		// Resumes the take frozen in Start.
		donghua1["Take 001"].speed = 1;
		yield return new WaitForSeconds(3);
		shoushi[0].SetActive(true);
		kaimenTurn = false;
		yield return new WaitForSeconds(3);
	}
	public IEnumerator IEstep01()
	{
		donghua1.Play("Take 0010");
		yield return new WaitForSeconds(1);
		donghua1["Take 0010"].speed = 1f;

		// Moves the camera onto SpherePos, turns it 180 degrees about Y and parents it there, so
		// from now on it follows that transform.
		macamera.position = SpherePos.position;
		macamera.localEulerAngles = new Vector3(0,180,0);
		macamera.transform.parent = SpherePos.transform;
		yield return new WaitForSeconds(2);
		donghua2["Take 0011"].speed = 1;
		donghua2.Play("Take 0012");

		yield return new WaitForSeconds(2);
		donghua2["Take 0012"].speed = 1;
		donghua2.Play("Take 0013");

		yield return new WaitForSeconds(2);
		donghua2["Take 0013"].speed = 1;
		donghua2.Play("Take 0014");
		yield return new WaitForSeconds(1);
		donghua2["Take 0014"].speed = 1;
		// Slides the panel back and shows the step-one mark; voice 1 then prompts the next
		// question, and QuesTwo stops it.
		UIleft.PlayReverse();

		sprites[0].gameObject.SetActive(true);
		yuyints[1].Play();
	}
	public void OnGestureTriggered()
	{
		// The hint is hidden below whether or not this check held, so later calls fail the
		// activeSelf test and IEstep01 starts at most once.
		if(!kaimenTurn && shoushi[0].activeSelf)
		{
			StartCoroutine("IEstep01");
		}

		shoushi[0].SetActive(false);
	}

	/// <summary>
	/// 柜门开启。
	/// </summary>
	public void QuesTwo()
	{
		tipLabel.gameObject.SetActive(false);
		// QuesTwo passes only right after QuesOne, at index 1. Otherwise its mark is hidden and
		// tipLabel, just hidden above, is shown again as the hint. Each later Ques method follows
		// the same pattern with its own expected index.
		if(index != 1)
		{
			sprites[1].gameObject.SetActive(false);
			tipLabel.gameObject.SetActive(true);
		}
		else
		{
			sprites[1].gameObject.SetActive(true);
			index = 2;
			timuBox[1].GetComponent<BoxCollider>().enabled = false;
			yuyints[1].Stop();
			yuyints[2].Play();
		}
	}

	/// <summary>
	/// 设备运行。
	/// </summary>
	public void QuesThree()
	{
		tipLabel.gameObject.SetActive(false);
		if(index != 2)
		{
			sprites[2].gameObject.SetActive(false);
			tipLabel.gameObject.SetActive(true);
		}
		else
		{
			tipLabel.gameObject.SetActive(false);
			index = 3;
			timuBox[2].GetComponent<BoxCollider>().enabled = false;
			StartCoroutine("IEstep3");
		}
	}
	public void kaimen()
	{
		// Acts only after IEstep3 sets kaimenTurn and shows shoushi[1]; it swaps that hint for
		// shoushi[2], which Kongzha then hides.
		if(kaimenTurn && shoushi[1].activeSelf)
		{
			donghua2.Play("Take 0017");
			donghua2["Take 0017"].speed = 1;
			shoushi[1].SetActive(false);
			shoushi[2].SetActive(true);
		}
	}
	/// <summary>
	/// Has no gate of its own. It finishes step three: the mark shows at once and
	/// PlayReverseAndVoice runs 15 s later, while index is 3, so voice 3 plays, which QuesFour
	/// later stops.
	/// </summary>
	public void Kongzha()
	{
		shoushi[2].SetActive(false);
		donghua2.Play("Take 0019");
		donghua2["Take 0019"].speed = 1;
		Invoke("PlayReverseAndVoice",15);
		sprites[2].gameObject.SetActive(true);
	}
	IEnumerator IEstep3()
	{

		UIleft.PlayForward();
		yield return new WaitForSeconds(2);

		donghua2.Play("Take 0015");
		donghua2["Take 0015"].speed = 1;

		// After 12 s in all, the door hint appears and kaimen is able to act.
		yield return new WaitForSeconds(10);
		shoushi[1].SetActive(true);
		kaimenTurn = true;
	
	}
	public void PlayReverseAndVoice()
	{
		UIleft.PlayReverse();
		// The clip is chosen by index at the moment of the call: index 3 after Kongzha plays
		// yuyints[3], and index 5 after kongzha5 plays yuyints[5].
		yuyints[index].Play();

	}

	/// <summary>
	/// 核对着装。
	/// </summary>
	public void QuesFour()
	{
		tipLabel.gameObject.SetActive(false);
		if(index != 3)
		{
			sprites[3].gameObject.SetActive(false);
			tipLabel.gameObject.SetActive(true);
		}
		else
		{
			sprites[3].gameObject.SetActive(true);
			tipLabel.gameObject.SetActive(false);
			index = 4;
			timuBox[3].GetComponent<BoxCollider>().enabled = false;
			yuyints[3].Stop();
			yuyints[4].Play();
		}
	}

	/// <summary>
	/// 载入铁塔。
	/// </summary>
	public void QuesFive()
	{
		tipLabel.gameObject.SetActive(false);
		if(index != 4)
		{
			sprites[4].gameObject.SetActive(false);
			tipLabel.gameObject.SetActive(true);
		}
		else
		{
			tipLabel.gameObject.SetActive(false);
			index = 5;
			timuBox[4].GetComponent<BoxCollider>().enabled = false;

			StartCoroutine("IEstep5");
		}
	}
	public void kaimen5()
	{
		// Mirrors kaimen for step five but is gated on kaimenTurn being false, which IEstep5 sets
		// along with shoushi[3].
		if(!kaimenTurn && shoushi[3].activeSelf)
		{
			donghua2.Play("Take 00117");
			shoushi[3].SetActive(false);
			shoushi[4].SetActive(true);
		}
	}
	public void kongzha5()
	{
		shoushi[4].SetActive(false);
		donghua2.Play("Take 00119");
		donghua2["Take 00119"].speed = 1;

		// Uses an 18 s delay; index is 5 then, so voice 5 plays, and QuesSix stops it.
		Invoke("PlayReverseAndVoice",18);
		sprites[4].gameObject.SetActive(true);
	}
	IEnumerator IEstep5()
	{

		UIleft.PlayForward();
		yield return new WaitForSeconds(2);
		donghua2.Play("Take 00115");
		donghua2["Take 00115"].speed = 1;
		// The hint appears 16 s after the step starts.
		yield return new WaitForSeconds(14);
		shoushi[3].SetActive(true);
		kaimenTurn = false;
	}


	/// <summary>
	/// 开关柜内验漏。
	/// </summary>
	public void QuesSix()
	{
		tipLabel.gameObject.SetActive(false);
		if(index != 5)
		{
			sprites[5].gameObject.SetActive(false);
			tipLabel.gameObject.SetActive(true);
		}
		else
		{
			sprites[5].gameObject.SetActive(true);
			tipLabel.gameObject.SetActive(false);
			// Jumps index from 5 to 7, so QuesSeven is the next step that passes.
			index = 7;
			timuBox[5].GetComponent<BoxCollider>().enabled = false;
			yuyints[5].Stop();
			yuyints[6].Play();
		}
	}
	public void QuesSeven0()
	{
		print("+++++++");
		tipLabel.gameObject.SetActive(false);
		// Passes only at index 8, which QuesSeven sets, and leaves index at 8. QuesEight also
		// accepts 8, and once it runs index becomes 9 and this step no longer passes.
		if(index != 8)
		{
			sprites[6].gameObject.SetActive(false);
			tipLabel.gameObject.SetActive(true);
		}
		else
		{
			timuBox[10].GetComponent<BoxCollider>().enabled = false;
			index = 8;
			tipLabel.gameObject.SetActive(false);
			yuyints[10].Play();
			// Voice 10 plays now and again at 6, 11.5, 13.5 and 15 s during the 18 s IEstep70 run;
			// each Play restarts the same AudioSource.
			Invoke("Yndianshegyin",6);
			Invoke("Yndianshegyin",11.5f);
			Invoke("Yndianshegyin",13.5f);
			Invoke("Yndianshegyin",15);
			StartCoroutine("IEstep70");
			shoushi[5].SetActive(false);
		}
	}
	public void Yndianshegyin()
	{
		yuyints[10].Play();
	}
	IEnumerator IEstep70()
	{
		UIleft.PlayForward();
		// LightMa shows for 3 s before the take starts.
		LightMa.SetActive(true);
		yield return new WaitForSeconds(3);
		LightMa.SetActive(false);
		donghua2.Play("Take 00127");
		donghua2["Take 00127"].speed = 1;
		yield return new WaitForSeconds(15);
		UIleft.PlayReverse();
		
		sprites[6].gameObject.SetActive(true);
		
		yuyints[7].Play();
	}



	/// <summary>
	/// 托接验电。
	/// </summary>
	public void QuesSeven()
	{
		tipLabel.gameObject.SetActive(false);
		if(index != 7)
		{
			sprites[6].gameObject.SetActive(false);
			tipLabel.gameObject.SetActive(true);
		}
		else
		{
			// Sets index to 8 but doesn't finish the step visibly: it slides the panel in and
			// shows shoushi[5], and QuesSeven0 plays the take and hides that hint.
			index = 8;
			timuBox[6].GetComponent<BoxCollider>().enabled = false;
			tipLabel.gameObject.SetActive(false);
			UIleft.PlayForward();
			shoushi[5].SetActive(true);
		}
	}

	/// <summary>
	/// 斩开引棒。
	/// </summary>
	public void QuesEight()
	{
		tipLabel.gameObject.SetActive(false);
		if(index != 8)
		{
			sprites[7].gameObject.SetActive(false);
			tipLabel.gameObject.SetActive(true);
		}
		else
		{
			tipLabel.gameObject.SetActive(false);
			index = 9;
			timuBox[7].GetComponent<BoxCollider>().enabled = false;
			StartCoroutine("IEstep8");
		}
	}
	IEnumerator IEstep8()
	{
		UIleft.PlayForward();
		yield return new WaitForSeconds(2);
	
		donghua2.Play("Take 00133");
		donghua2["Take 00133"].speed = 1;

		yield return new WaitForSeconds(15);
		UIleft.PlayReverse();

		sprites[7].gameObject.SetActive(true);

        yuyints[8].Play();
	}

	/// <summary>
	/// 恢复引棒或短接线
	/// </summary>
	public void QuesNine()
	{
		tipLabel.gameObject.SetActive(false);
		if(index != 9)
		{
			sprites[8].gameObject.SetActive(false);
			tipLabel.gameObject.SetActive(true);
		}
		else
		{
			tipLabel.gameObject.SetActive(false);
			index = 10;
			timuBox[8].GetComponent<BoxCollider>().enabled = false;
			StartCoroutine("IEstep9");

			// Voice 10 repeats at 6, 8 and 9.5 s while the 12 s IEstep9 sequence runs.
			Invoke("Yndianshegyin",6);
			Invoke("Yndianshegyin",8);
			Invoke("Yndianshegyin",9.5f);
		}
	}
	IEnumerator IEstep9()
	{
		UIleft.PlayForward();
		yield return new WaitForSeconds(2);

		donghua2.Play("Take 00138");
		donghua2["Take 00138"].speed = 1;

		yield return new WaitForSeconds(10);
		UIleft.PlayReverse();

		sprites[8].gameObject.SetActive(true);

		yuyints[9].Play();
	}

	/// <summary>
	/// 退出工作现场。
	/// </summary>
	public void CheckTenthStep()
	{
		// Touches no collider and leaves index at 10, so repeated calls pass again, each
		// scheduling another Tchu call 30 s later.
		if(index == 10)
		{
			SubBtn.gameObject.SetActive(true);
			sprites[9].gameObject.SetActive(true);
			tipLabel.gameObject.SetActive(false);
			Invoke("Tchu",30);
		}
		else
		{
			tipLabel.gameObject.SetActive(true);
		}
	}
	public void SubMit()
	{

		// Checks whether the typed text contains a fixed answer phrase, case-sensitively; a match
		// runs IEstep10, and anything else runs IEstep11.
		if(tenMessage.text.Contains("合上田金线77530接地刀闸"))
		{
			StartCoroutine("IEstep10");
			print("+++");
		}
		else
		{
			StartCoroutine("IEstep11");
		}
	}
	IEnumerator IEstep10()
	{
		UIleft.PlayForward();
		yield return new WaitForSeconds(2);

		donghua2.Play("Take 00140");
		donghua2["Take 00140"].speed = 1;
		yield return new WaitForSeconds(15);
		UIleft.PlayReverse();
	}
	IEnumerator IEstep11()
	{
		UIleft.PlayForward();

		donghua2.Stop("Take 001");

		yield return new WaitForSeconds(2);

		donghua2.Play("Take 00146");
		donghua2["Take 00146"].speed = 1;
		yield return new WaitForSeconds(15.5f);

		electricity.SetActive(true);
		// After the take has run 15.5 s, it is frozen at speed 0 while electricity shows for 2 s.
		donghua2["Take 00146"].speed = 0;

		yield return new WaitForSeconds(2);

		electricity.SetActive(false);

		// The fire copy is parented and placed at huoparent, then destroyed 1.8 s later.
		GameObject fire=Instantiate(PreFire);
		fire.transform.parent = huoparent.transform;
		fire.transform.position = huoparent.transform.position;
		fire.SetActive(true);

		yield return new WaitForSeconds(1.8f);

		Destroy(fire);
		UIleft.PlayReverse();
	}

	public void Tchu()
	{
		tuichu.gameObject.SetActive(true);
	}
}
