/*
 * The shared base for the coin and dice controllers. It owns the list of spawned ThrowableObjects
 * and spawns them from objectPrefab, picking scale, torque and speed by whether the screen is
 * wider than tall and switching on the matching collider container. _DoEnable spawns one object
 * and wires the add and remove buttons, and _DoDisable hides and drops every object and sets the
 * status to Off. Initialize must run first because it creates the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class ObjectController : Singleton<ObjectController>
{
	/// <summary>
	/// Inspector flags that Update clears and acts on once, so adding or removing can be tried from
	/// the editor.
	/// </summary>
	public bool DoAdd;
	public bool DoRemove;

	/// <summary>
	/// Indexed by the list count when spawning, so it needs at least maxNumberOfObjects entries.
	/// </summary>
	public Color[] colors;

	[Header("Scale")] 
	public Vector3 StartScaleLandscape = Vector3.one; //escala inicial
	public Vector3 StartScalePortrait = Vector3.one; //escala inicial
	public float DissolveSpeed = 4;

	public int maxNumberOfObjects = 5;

	[Header("Torque")] public Vector3 startTorqueLandscape;
	public Vector3 startTorquePortrait;

	[Header("Speed")] public Vector3 startSpeedLandscape;
	public Vector3 startSpeedPortrait;

	public GameObject CollidersContainerL;
	public GameObject CollidersContainerP;

	public Button AddObjectButton;
	public Button RemoveObjectButton;


	public ThrowableObject objectPrefab;

	/// <summary>
	/// Public so the derived classes' static ControllerStatus properties can read it through their
	/// instances.
	/// </summary>
	public ControllerStatus _controllerStatus = ControllerStatus.Off;

	protected List<ThrowableObject> objList;

	/// <summary>
	/// CanToss and CanAdd act as cooldown gates; both stay false until _DoEnable sets them.
	/// </summary>
	protected bool CanToss;
	protected bool CanAdd;

	/// <summary>
	/// A shared scratch reference that both CreateObject and AddObject overwrite.
	/// </summary>
	private ThrowableObject instanceAux;

	protected void Initialize()
	{
		objList = new List<ThrowableObject>();
		// On the new, empty list this only turns off both collider containers and sets the status
		// to Off.
		_DoDisable();
	}

	protected void Update()
	{
		if (DoAdd)
		{
			DoAdd = false;
			AddObject();
		}

		if (DoRemove)
		{
			DoRemove = false;
			RemoveObject();
		}
	}

	public void _DoEnable()
	{
		// Adds the single starting object; the loop below places, scales and shows it.
		CreateObject(true);
		Vector3 scale;
		if (Screen.width > Screen.height)
		{
			scale = StartScaleLandscape;
			CollidersContainerL.SetActive(true);
			CollidersContainerP.SetActive(false);
		}
		else
		{
			scale = StartScalePortrait;
			CollidersContainerP.SetActive(true);
			CollidersContainerL.SetActive(false);
		}

		// add obj
		AddObjectButton.onClick.RemoveAllListeners();
		AddObjectButton.onClick.AddListener(() => { AddObject(); });

		// remove obj
		RemoveObjectButton.onClick.RemoveAllListeners();
		RemoveObjectButton.onClick.AddListener(() => { RemoveObject(); });

		foreach (var obj in objList)
		{
			obj.SetPosition(transform.position);
			obj.SetScale(scale);
			obj.Show();
		}


		CanAdd = true;
		CanToss = true;
		_controllerStatus = ControllerStatus.On;
	}

	public void _DoDisable()
	{
		foreach (var obj in objList)
			obj.Hide();
		CollidersContainerL.SetActive(false);
		CollidersContainerP.SetActive(false);
		
		// The list is emptied after hiding, so the next _DoEnable starts again with one object.
		objList.Clear();
		_controllerStatus = ControllerStatus.Off;
	}

	protected void AddObject()
	{
		// Each successful add starts a 1.5-second real-time cooldown, so rapid clicks add only one
		// object.
		if (!CanAdd) return;
		// Example: with maxNumberOfObjects at 5 and five objects in the list, the add is ignored.
		if (objList.Count < maxNumberOfObjects)
		{
			instanceAux = CreateObject(true);
			instanceAux.SetPosition(transform.position);
			instanceAux.Show();
			CanAdd = false;
			StartCoroutine(EnableAddObject());
		}
	}

	private IEnumerator EnableAddObject()
	{
		yield return new WaitForSecondsRealtime(1.5f);

		CanAdd = true;
	}

	protected ThrowableObject CreateObject(bool temporary)
	{
		Vector3 scale;
		Vector3 torque;
		Vector3 speed;

		if (Screen.width > Screen.height)
		{
			scale = StartScaleLandscape;
			torque = startTorqueLandscape;
			speed = startSpeedLandscape;
			CollidersContainerL.SetActive(true);
			CollidersContainerP.SetActive(false);
		}
		else
		{
			scale = StartScalePortrait;
			torque = startTorquePortrait;
			speed = startSpeedPortrait;
			CollidersContainerP.SetActive(true);
			CollidersContainerL.SetActive(false);
		}

        instanceAux = Instantiate(objectPrefab.gameObject, transform.position, Quaternion.identity).GetComponent<ThrowableObject>();
        instanceAux.SetPosition(transform.position);
		instanceAux.SetTorqueForce(torque);
		instanceAux.SetStartSpeed(speed);
		instanceAux.SetScale(scale);
		// The color index is the count before adding, so the first object gets colors[0] and the
		// fifth gets colors[4].
		instanceAux.SetColor(colors[objList.Count]);
		
		instanceAux.IsTemporary = temporary;
		objList.Add(instanceAux);
		
		return instanceAux;
	}

	protected void RemoveObject()
	{
		// Always keeps at least one object and removes the newest one first.
		if (objList.Count > 1)
		{
			objList[objList.Count - 1].Hide();
			objList.RemoveAt(objList.Count - 1);
		}
	}

	public abstract void DoToss();

	private IEnumerator Countdown()
	{
		yield return new WaitForSecondsRealtime(1.5f);

		CanToss = true;
	}
}
