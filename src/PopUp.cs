/*
 * Singleton modal pop-up that fades a container in and out through a small status machine. Show
 * calls start coroutines that wait for Idle, fill the container and set TurningOn. Update then
 * moves the alpha toward the target, passes it to the container and returns to Idle, deactivating
 * the container when a fade-out ends. Close sets TurningOff, and the static IsShowing flag follows
 * the latest fade direction. While idle and shown, Escape closes the pop-up and runs the second
 * button's action, or the first's if there is none.
 */
using UnityEngine;
using System.Collections;

public class PopUp : Singleton<PopUp>
{
	public PopUpContainer container;
	public float fadeInSpeed;
	public static bool IsShowing;

	private RectTransform myRectTransform;
	private float currentAlpha;
	private float targetAlpha;
	private System.Action action1;
	private System.Action action2;

	public PopUpStatus status;

	private Vector3 rotationAux;

	void Awake()
	{
		myRectTransform = GetComponent<RectTransform>();

		// A zero or negative speed falls back to 8 per second, so a fade to 0.8 takes 0.1 seconds.
		if (fadeInSpeed <= 0)
		{
			fadeInSpeed = 8;
		}
	}

	void Update()
	{

		if (status == PopUpStatus.TurningOn)
		{
			IsShowing = true;

			if (currentAlpha != targetAlpha)
			{
				if (!container.gameObject.activeSelf)
				{
					container.gameObject.SetActive(true);
				}

				currentAlpha = Mathf.MoveTowards(currentAlpha, targetAlpha, Time.deltaTime * fadeInSpeed);
			}
			else
			{
				status = PopUpStatus.Idle;
			}

			container.SetFade(currentAlpha);
		}
		else if (status == PopUpStatus.TurningOff)
		{
			IsShowing = false;

			if (currentAlpha != targetAlpha)
			{
				currentAlpha = Mathf.MoveTowards(currentAlpha, targetAlpha, Time.deltaTime * fadeInSpeed);
			}
			else
			{

				if (container.gameObject.activeSelf)
				{
					container.gameObject.SetActive(false);
				}

				status = PopUpStatus.Idle;
			}

			container.SetFade(currentAlpha);
		}
		else if (status == PopUpStatus.Idle)
		{
			if (IsShowing && Input.GetKeyDown(KeyCode.Escape))
			{
				// Closes before running the action, as the buttons do, so the action can open
				// another pop-up, which queues behind the fade.
				Close();

				if (action2 != null)
				{
					action2();
				}
				else if (action1 != null)
				{
					action1();
				}
			}
		}
	}

	public static void Close(int window, string description, string title = "", string botao1 = "", System.Action botao1Delegate = null, string botao2 = "", System.Action botao2Delegate = null)
	{
		// The arguments travel in one object array because the coroutine is started by name;
		// WaitForClose casts them back in this order.
		Singleton<PopUp>.Instance.StartCoroutine("WaitForClose", new object[]
		{
			window,
			description,
			title,
			botao1,
			botao1Delegate,
			botao2,
			botao2Delegate,
		});
	}

	IEnumerator WaitForClose(object[] args)
	{
		Close();

		// After 0.2 seconds the loop waits for the fade-out to reach Idle before showing the new
		// content.
		yield return new WaitForSeconds(0.2f);

		while (status != PopUpStatus.Idle)
		{
			yield return null;
		}

		Show((int)args[0], (string)args[1], (string)args[2], (string)args[3], (System.Action)args[4], (string)args[5], (System.Action)args[6]);
	}

	public static void Close()
	{
        Singleton<PopUp>.Instance._Close();
	}

    void _Close()
	{
		status = PopUpStatus.TurningOff;
		container.Close();
		targetAlpha = 0;
	}

	public static void Show(int number)
	{
        Singleton<PopUp>.Instance.StartCoroutine(Singleton<PopUp>.Instance._Show(number));
	}

    public static void Show(string description, string title, string botao1 = "", System.Action botao1Delegate = null, string botao2 = "", System.Action botao2Delegate = null)
	{
        Singleton<PopUp>.Instance.StartCoroutine(Singleton<PopUp>.Instance._Show(0, description, title, botao1, botao1Delegate, botao2, botao2Delegate));
	}

	public static void Show(int number, string description, string title, string botao1 = "", System.Action botao1Delegate = null, string botao2 = "", System.Action botao2Delegate = null)
	{
        Singleton<PopUp>.Instance.StartCoroutine(Singleton<PopUp>.Instance._Show(number, description, title, botao1, botao1Delegate, botao2, botao2Delegate));
	}


    public IEnumerator _Show(int number)
	{
		// Waiting for Idle queues overlapping calls: the first to resume sets TurningOn, so the
		// next keeps waiting until that fade ends.
		while (status != PopUpStatus.Idle)
		{
			yield return null;
		}

		status = PopUpStatus.TurningOn;
		targetAlpha = 0.8f;

		// This loading variant has no buttons, so Escape only closes it.
		action1 = null;
		action2 = null;

		container.SetTitle(string.Empty);
		container.SetDescription(string.Empty);
		container.HideButton1();
		container.HideButton2();
		container.ShowLoadingIcon();
		container.Open();

		rotationAux.Set(90, 0, 0);

		// Number 2 turns the pop-up 180 degrees about z; any other number leaves z at 0, with x
		// fixed at 90.
		if (number == 2)
		{
			rotationAux.z = 180;
		}
		else
		{
			rotationAux.z = 0;
		}

		myRectTransform.rotation = Quaternion.Euler(rotationAux);
	}

    public IEnumerator _Show(int number, string description, string title, string botao1 = "", System.Action botao1Delegate = null, string botao2 = "", System.Action botao2Delegate = null)
	{
		while (status != PopUpStatus.Idle)
		{
			yield return null;
		}

		status = PopUpStatus.TurningOn;
		targetAlpha = 0.8f;

		container.HideLoadingIcon();
		container.SetTitle(title);
		container.SetDescription(description);
		container.Open();

		// A null or empty label hides the button and clears its Escape action.
		if (botao1 != null && botao1 != string.Empty)
		{
			action1 = botao1Delegate;
			// Each button closes the pop-up before its delegate runs, so the delegate may open
			// another pop-up.
			container.SetButton1(botao1, () =>
			{
				Close();

				if (botao1Delegate != null)
				{
					botao1Delegate();
				}
			});
		}
		else
		{
			action1 = null;
			container.HideButton1();
		}

		if (botao2 != null && botao2 != string.Empty)
		{
			action2 = botao2Delegate;
			container.SetButton2(botao2, () =>
			{
				Close();

				if (botao2Delegate != null)
				{
					botao2Delegate();
				}
			});
		}
		else
		{
			action2 = null;
			container.HideButton2();
		}

		rotationAux.Set(90, 0, 0);

		if (number == 2)
		{
			rotationAux.z = 180;
		}
		else
		{
			rotationAux.z = 0;
		}

		myRectTransform.rotation = Quaternion.Euler(rotationAux);
	}
}
