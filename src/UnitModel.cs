/*
 * Drives one fly unit in a Unity scene. Each frame, Update switches on a four-value state: the fly
 * wanders around its home heap, flies out and back on an order, or chases a single target in a
 * fight, and it becomes a child of its home transform once it is close enough. checkParent is the
 * shared step where an arriving fly claims, joins, neutralises or attacks the heap, and
 * OnTriggerEnter pairs two idle enemy flies into a mutual fight. Fights end in flyToAim, which
 * either spends a life and restores the earlier state or calls myDeath to spawn effects and
 * destroy the object. makeSpeach and checkTutor put a speech bubble over the fly, with random
 * lines outside the tutorial and fixed lines matched to the tutorial step inside it.
 */
using UnityEngine;
using System.Linq;
using System;

public class UnitModel : MonoBehaviour {
	/// <summary>
	/// Update reads CurrentState every frame to choose a behaviour. lastState holds the state a fly
	/// returns to after surviving a fight.
	/// </summary>
	public states CurrentState;
	public states lastState;
	/// <summary>
	/// speed is the live value and normalSpeed is the baseline. goustTimer expiry resets speed to
	/// normalSpeed and a web sets it to 0. Update treats any difference from normalSpeed as a
	/// boost.
	/// </summary>
	public float speed;
	public float normalSpeed;
	public float rotateSpeed;
	/// <summary>
	/// Its up vector is the heading that checkNearHomeFly moves along, and it is rotated about z to
	/// steer.
	/// </summary>
	public GameObject dirrectionObject;
	/// <summary>
	/// When true, the next checkNearHomeFly call asks the heap for a fresh wander point instead of
	/// moving.
	/// </summary>
	private bool watchNewPointNear = false;
	private Vector3 pointNear;
	public float maxDistance;
	public float minDistance;
	public GameObject view;
	/// <summary>
	/// makeSpeach maps types 1 to 6, in order, to these six arrays. The eng arrays below are used
	/// whenever Data.language is not "russian".
	/// </summary>
	private string[] speachAttack = new string[]
	{"В атаку!","За Родину!","За короля!","Яхууу!","Бей в нос!","На штурм!","Не щадить!","Мочи их!","Семеро на одного!","Семеро на одного!"};
	private string[] speachFlower = new string[]
	{"Моя прелесть","Немного магии?","По нектарчику?","Я взял, взял","Это моё!","5 звезд","МухаПчел!","Любит, не любит","Так сладко летим"};
	private string[] speachAttackEmpty = new string[]
	{"Халява","Скорей, скорей","Расширяемся!","Там лучше!","Новый дом","Я главный","Спички есть?","5 звезд","Мне нравится"};
	private string[] newHoney = new string[]
	{"Там цветок!","Цветок на горизонте","Цветик- самоцветик","Какое чудо- чудное"};
	private string[] Defense = new string[]
	{"Держись!","Стоим до конца","Защищайте короля!","Ай яй яй!","Нас не сломить","Невозмёшь!","Стройся!","Оборона","Понеслась!","Что делать?!" ,"Бей в глаз!"};
	
	private string[] NoPlace = new string[]
	{"Места больше нет!","Перенаселение","Гарнизон заполнен, сир!","Слишком много!"};
	
	private string[] engSpeachAttack = new string[]
	{"Attack!!","For the Homeland!","I am Batman!","Yahoo!","Hit into a nose!","On storm!","Not to spare!","Kill them!","Seven on one!"};
	private string[] engSpeachFlower = new string[]
	{"My Flower!","Some magic?","Ohohohho","My charm","This mine!","Simply as 2х2","5 stars","Fly like bee","So Tasty!"};
	private string[] engSpeachAttackEmpty = new string[]
	{"Take it fast","Move out!","New place, new peace","King of flies","New home","I`m the main","I like it!","Vote for us"};
	private string[] engNewHoney = new string[]
	{"Flower is near!","Find Flower!","Praise to heavens!","I seem something saw"};
	private string[] engDefense = new string[]
	{"NoNONO!","Defence!","For the king!","Hang in there!","Ouch!","You won't take!","Rushed!","Hit into an eye!","What to do?!"};
	private string[] engNoPlace= new string[]
	{"No Place!","We nead new home","Evolution is finished!","No More!"};
	
	
	/// <summary>
	/// Seeded from maxDistance in Start. It scales the one-time overshoot past a wander point.
	/// </summary>
	private float currentDistance;
	/// <summary>
	/// checkNearHomeFly sets this when it picks the overshoot point. While it is true, reaching a
	/// point requests a new one from the heap.
	/// </summary>
	private bool outPoint=false;
	/// <summary>
	/// Team id, compared with Home.Id and other units' myId. A home with Id 0 is neutral.
	/// </summary>
	public int myId;
	/// <summary>
	/// Update dereferences this every frame, so it must be assigned before the first Update.
	/// </summary>
	public Home currentHome;
	public Home lastHome=null;
	public GameObject myAim;
	public bool noCollision;
	/// <summary>
	/// Planar distance at which a fighting fly counts as having reached its target.
	/// </summary>
	public float deathRadius;
	/// <summary>
	/// freePoint, deltaFromHome and fromPosition are all set together by goAwayFree and read by
	/// freeFlying.
	/// </summary>
	public Vector3 freePoint;
	public Vector3 deltaFromHome;
	public Vector3 fromPosition;
	/// <summary>
	/// False on the outbound leg of a free flight. It becomes true once freeFlying retargets to
	/// fromPosition.
	/// </summary>
	private bool back=false;
	/// <summary>
	/// While positive, a fight costs a life instead of killing the fly. Update counts it down.
	/// </summary>
	public float chackTimer;
	public int lives;
	/// <summary>
	/// When it runs out, Update restores normalSpeed and clears noCollision unless the fly is
	/// fighting.
	/// </summary>
	public float goustTimer;
	public GameObject speachPrefab;
	public GameObject speachPrefabTutor;
	/// <summary>
	/// When true, a nearHome fly wanders at speed rather than normalSpeed. It is set while boosted
	/// in heapfly or freefly, and nearHome clears it every 0.5 s via stopSpeedTimer.
	/// </summary>
	public bool fastHomeComegoust=false;
	public GameObject fog;
	public GameObject[] musicSpeach;
	/// <summary>
	/// Latch so that watchNewPointNear is raised only once per spell spent outside the home
	/// transform.
	/// </summary>
	private bool flyImmediatelyToHome = false;
	private float stopSpeedTimer=0.5f;
	/// <summary>
	/// Position at the start of this frame's Update. checkRotation compares it with the position
	/// after movement.
	/// </summary>
	private Vector3 lastMyPosition;
	public GameObject[] Hlops;
	public GameObject[] music;
	/// <summary>
	/// Outcome code written by checkParent and read by freeFlying.
	/// </summary>
	private int parentCheckState;
	public bool test=false;
	/// <summary>
	/// Seconds spent on the current wander point. After 1 s the looser 2.3 arrival radius applies.
	/// </summary>
	private float tmCheck=0;
	public bool inPaut=false;
	public enum states
	{
		nearHome,
		freefly,
		heapfly,
		fight
	}
	/// <summary>
	/// With watchNewPointNear set, the first checkNearHomeFly call fetches a point before moving.
	/// </summary>
	private void Start() {
		watchNewPointNear = true;
		currentDistance = maxDistance;
		outPoint = false;
		lastHome = null;
		stopSpeedTimer=0.5f;
	}
	/// <summary>
	/// The offset from home is captured now so that freeFlying keeps this fly's position within the
	/// group at the target.
	/// </summary>
	public void goAwayFree(Vector3 away)
	{
		// Worked example: home at (0,0), fly at (1,2) and away (10,0) give an outbound target of
		// (11,2).
		CurrentState=states.freefly;
		freePoint=away;
		deltaFromHome=transform.position-currentHome.transform.position;
		fromPosition=currentHome.transform.position;
		back=false;
	}
	public void makeSpeach (int type)
	{
		// In tutorial steps below 12, one existing object tagged "speach" is destroyed before a
		// new message is shown.
		if(Camera.main.GetComponent<LoadMap>().tutor&&Camera.main.GetComponent<LoadMap>().tutorProgres<12&&GameObject.FindGameObjectWithTag("speach"))
		{
			Destroy(GameObject.FindGameObjectWithTag("speach"));
		}
		
		// Only team 1 plays a voice sound. Range(0,6) on ints yields 0 to 5, so musicSpeach needs
		// at least six entries.
		if (myId==1&&!Data.musicOff)
		{
			GameObject music =(GameObject) GameObject.Instantiate(musicSpeach[UnityEngine.Random.Range(0,6)]);
			music.transform.position=Camera.main.transform.position;
		}
		
		
		
		// Outside the tutorial, any WriteGuiText children of this fly are destroyed first.
		if(!Camera.main.GetComponent<LoadMap>().tutor)
		{
			
			foreach(WriteGuiText text in   gameObject.GetComponentsInChildren<WriteGuiText>())
			{
				Destroy(text.gameObject);
			}
			
			GameObject bubble = (GameObject) GameObject.Instantiate(speachPrefab);
			bubble.GetComponent<TweenWithCamera>().aim=this.gameObject;
			// Random.value lies in [0,1], so the bubble's z offset from the fly is between -1 and
			// -4.
			bubble.transform.position = transform.position + new Vector3(0, 0, -1 + UnityEngine.Random.value * -3); 
			// Parented so the bubble follows the fly and is destroyed with it.
			bubble.transform.parent = transform;
			
			// Types outside 1 to 6 create the bubble but leave its label text as the prefab has
			// it.
			if (Data.language=="russian")
			{
				if(type == 1)
				{
					bubble.GetComponentInChildren<UILabel>().text = speachAttack[UnityEngine.Random.Range(0, speachAttack.Length)];
				}
				if(type == 2)
				{
					bubble.GetComponentInChildren<UILabel>().text = speachFlower[UnityEngine.Random.Range(0, speachFlower.Length)];
				}
				if(type == 3)
				{
					bubble.GetComponentInChildren<UILabel>().text = speachAttackEmpty[UnityEngine.Random.Range(0, speachAttackEmpty.Length)];
				}
				if(type == 4)
				{
					bubble.GetComponentInChildren<UILabel>().text = newHoney[UnityEngine.Random.Range(0, newHoney.Length)];
				}
				if(type == 5)
				{
					bubble.GetComponentInChildren<UILabel>().text = Defense[UnityEngine.Random.Range(0, Defense.Length)];
				}
				if(type == 6)
				{
					bubble.GetComponentInChildren<UILabel>().text = NoPlace[UnityEngine.Random.Range(0, NoPlace.Length)];
				}
			}
			else 
			{
				if(type == 1)
				{
					bubble.GetComponentInChildren<UILabel>().text = engSpeachAttack[UnityEngine.Random.Range(0, engSpeachAttack.Length)];
				}
				if(type == 2)
				{
					bubble.GetComponentInChildren<UILabel>().text = engSpeachFlower[UnityEngine.Random.Range(0, engSpeachFlower.Length)];
				}
				if(type == 3)
				{
					bubble.GetComponentInChildren<UILabel>().text = engSpeachAttackEmpty[UnityEngine.Random.Range(0, engSpeachAttackEmpty.Length)];
				}
				if(type == 4)
				{
					bubble.GetComponentInChildren<UILabel>().text = engNewHoney[UnityEngine.Random.Range(0, engNewHoney.Length)];
				}
				if(type == 5)
				{
					bubble.GetComponentInChildren<UILabel>().text = engDefense[UnityEngine.Random.Range(0, engDefense.Length)];
				}
				if(type == 6)
				{
					bubble.GetComponentInChildren<UILabel>().text = engNoPlace[UnityEngine.Random.Range(0, engNoPlace.Length)];
				}
			}
		}
		else
		{
			// In the tutorial no random line is shown; checkTutor decides whether anything
			// appears.
			checkTutor(type);
		}
	}
	/// <summary>
	/// Shows a bubble only when type equals LoadMap.tutorProgres, so each tutorial step accepts
	/// only its own message number.
	/// </summary>
	public void checkTutor(int type)
	{
		if(type==Camera.main.GetComponent<LoadMap>().tutorProgres)
		{
			
			foreach(WriteGuiText text in   gameObject.GetComponentsInChildren<WriteGuiText>())
			{
				Destroy(text.gameObject);
			}
			
			
			GameObject bubble = (GameObject) GameObject.Instantiate(speachPrefabTutor);
			bubble.GetComponent<TweenWithCamera>().aim=this.gameObject;
			bubble.transform.position = transform.position + new Vector3(0, 0, -1);
			bubble.transform.parent = transform;
			
			
			// Sets the bubble lifetime per step. Types 2, 4 and 7 get 10000 s, which keeps the
			// bubble up effectively indefinitely. Types 5 and 6 keep the prefab's own timer.
			if(type == 1)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=4f;
			}
			if(type == 2)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=10000f;
			}
			if(type == 3)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=1f;
			}
			if(type == 4)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=10000f;
			}
			if(type == 7)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=10000f;
			}
			if(type == 8)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=1f;
			}
			if(type == 9)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=3f;
			}
			if(type == 10)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=2f;
			}
			if(type == 11)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=2f;
			}
			if(type == 12)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=2f;
			}
			if(type == 13)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=1.5f;
			}
			if(type == 14)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=2f;
			}
			if(type == 15)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=2f;
			}
			if(type == 16)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=2f;
			}
			if(type == 17)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=2f;
			}
			if(type == 18)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=4f;
			}
			if(type == 19)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=4f;
			}
			if(type == 20)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=4f;
			}
			if(type == 21)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=4f;
			}
			if(type == 22)
			{
				bubble.GetComponent<DestroyFog>().destroyTimer=4f;
			}
			
			
			// The test here is "not russian", so English text is set in the first branch, the
			// reverse of makeSpeach's order.
			if (Data.language!="russian")
			{
				if(type == 1)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Hi, this is game tutorial!";
				}
				if(type == 2)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Touch our heap!";
				}
				if(type == 3)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Good!";
				}
				if(type == 4)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Now touch somewere";
				}
				if(type == 5)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Half flies go away";
				}
				if(type == 6)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Now find a Rabish Heap";
				}
				if(type == 7)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Send us to it!";
				}
				if(type == 8)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Well Done!";
				}
				if(type == 9)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Here us 30";
				}
				if(type == 10)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Here us 18";
				}
				if(type == 11)
				{
					bubble.GetComponentInChildren<UILabel>().text ="But we born quicker";
				}
				if(type == 12)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Flower near us!!!";
				}
				if(type == 13)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Capture it!";
				}	
				
				if(type == 14)
				{
					bubble.GetComponentInChildren<UILabel>().text ="And get 1 of 3 bonus";
				}
				if(type == 15)
				{
					bubble.GetComponentInChildren<UILabel>().text ="1.Chack power of 3";
				}
				if(type == 16)
				{
					bubble.GetComponentInChildren<UILabel>().text ="2.Ghost speed";
				}					
				if(type == 17)
				{
					bubble.GetComponentInChildren<UILabel>().text ="3.Finger killer";
				}
				if(type == 18)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Now we nead to fight!";
				}
				if(type == 19)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Drag map to find enemy";
				}						
				
				
				
				if(type == 20)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Send units to enemy heap";
				}
				if(type == 21)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Remember, fly for fly!";
				}
				if(type == 22)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Good Luck!";
				}	
				
				
				
			}
			else
			{
				if(type == 1)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Приветствуем в обучении";
				}
				if(type == 2)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Нажми на эту кучку";
				}
				if(type == 3)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Отлично!";
				}
				if(type == 4)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Теперь нажми где нибудь";
				}
				if(type == 5)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Половина улетела";
				}
				if(type == 6)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Найди мусорку";
				}
				if(type == 7)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Пошли нас туда сейчас";
				}
				if(type == 8)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Молодца!";
				}
				if(type == 9)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Тут нас 30";
				}
				if(type == 10)
				{
					bubble.GetComponentInChildren<UILabel>().text ="А тут 18";
				}
				if(type == 11)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Но быстрей рождаемся";
				}
				if(type == 12)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Рядом цветок!!!";
				}
				if(type == 13)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Захвати его!";
				}	
				
				if(type == 14)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Получи 1 из 3 бонусов";
				}
				if(type == 15)
				{
					bubble.GetComponentInChildren<UILabel>().text ="1.Чак в 3 раза сильней";
				}
				if(type == 16)
				{
					bubble.GetComponentInChildren<UILabel>().text ="2.Скорость духа";
				}					
				if(type == 17)
				{
					bubble.GetComponentInChildren<UILabel>().text ="3.Убивание пальцем";
				}
				if(type == 18)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Отлично, может в бой?";
				}
				if(type == 19)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Найди врагов на карте";
				}						
				
				
				
				if(type == 20)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Пошли мух на их кучу";
				}
				if(type == 21)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Помни, муха за муху!";
				}
				if(type == 22)
				{
					bubble.GetComponentInChildren<UILabel>().text ="Удачи!";
				}	
				
			}
			
		}
	}
	/// <summary>
	/// The state blocks run in sequence within one frame. A change made by an earlier block, such
	/// as nearHome becoming heapfly, is acted on by the later blocks in the same frame.
	/// </summary>
	private void Update() {
		lastMyPosition=transform.position;
		

		if (CurrentState==states.nearHome)
		{
			if(speed!=normalSpeed)
			{
				stopSpeedTimer-=Time.deltaTime;
				if (stopSpeedTimer<0)
				{
					fastHomeComegoust=false;
					stopSpeedTimer=0.5f;
				}
			}
			// A fly reparented under the heap's FlyToHome object switches to heapfly, so
			// checkParent runs for it this frame.
			if (transform.parent==currentHome.FlyToHome.transform)
			{
				CurrentState=states.heapfly;
			}
		}
		if (CurrentState==states.heapfly)
		{
			checkParent();
			if(speed!=normalSpeed)
			{
				fastHomeComegoust=true;
				
			}
		}
		if (CurrentState==states.fight)
		{
			flyToAim();
		}
		if (CurrentState==states.freefly)
		{
			freeFlying();
			if(speed!=normalSpeed)
			{
				fastHomeComegoust=true;
			}
		}
		// nearHome and heapfly share the wander movement around the home point.
		if(CurrentState != states.fight&&CurrentState != states.freefly)
		{
			checkNearHomeFly();
		}
		// Leaving the home transform raises watchNewPointNear once. The fly reattaches only within
		// the home's planar radius, when not in free flight, and when the home belongs to its
		// team.
		if(transform.parent!=currentHome.transform)
		{
			if(!flyImmediatelyToHome)
			{
				watchNewPointNear=true;
				flyImmediatelyToHome=true;
			}
			if (Vector2.Distance(new Vector2(transform.position.x,transform.position.y),new Vector2(currentHome.transform.position.x,currentHome.transform.position.y))<currentHome.radius
			    && CurrentState!=states.freefly&&currentHome.Id==myId)
			{
				transform.parent=currentHome.transform;
				flyImmediatelyToHome=false;
			}
		}
		if (chackTimer>0)
		{
			chackTimer-=Time.deltaTime;
		}
		if (goustTimer>0)
		{
			goustTimer-=Time.deltaTime;
			if (goustTimer<=0)
			{
				if(CurrentState!=states.fight)
				{
					noCollision=false;
				}
				speed=normalSpeed;
			}
		}
		// Home.type is read statically. Facing flips only happen when it is 3.
		if(Home.type==3)
		{
			checkRotation();
		}
		// Local z is pinned to -1 every frame, whatever the movement code did to z.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -1);
	}
	
	/// <summary>
	/// Movement to the right faces 0°. Anything else, including standing still, rotates the view
	/// 180° about y.
	/// </summary>
	private void checkRotation()
	{
		if (transform.position.x>lastMyPosition.x)
		{
			view.transform.rotation=Quaternion.Euler(0,0,0);
		}
		else
		{
			view.transform.rotation=Quaternion.Euler(0,180,0);
		}
	}
	/// <summary>
	/// Moves at speed toward freePoint plus deltaFromHome. Within 2 units, freePoint becomes
	/// fromPosition while deltaFromHome stays, so the return target is the fly's starting spot. In
	/// the goAwayFree example it flies to (11,2) and then back to (1,2).
	/// </summary>
	private void freeFlying()
	{
		transform.position+=(freePoint+deltaFromHome-transform.position).normalized*speed*Time.deltaTime;
		if (!back)
		{
			if (Vector2.Distance(new Vector2(transform.position.x,transform.position.y),new Vector2(freePoint.x+deltaFromHome.x,freePoint.y+deltaFromHome.y))<2f)
			{
				freePoint=fromPosition;
				back=true;
			}
		}
		
		if (back)
		{
			// On the return leg, once inside twice the home radius, checkParent decides whether
			// the fly may join.
			if(Vector2.Distance(new Vector2(currentHome.transform.position.x,currentHome.transform.position.y),new Vector2(transform.position.x,transform.position.y))<currentHome.radius*2)
			{
				// Reset before the call so that an earlier 4 cannot block joining.
				parentCheckState=0;
				checkParent();
				if(parentCheckState<4)
				{
					transform.parent=currentHome.transform;
					// checkParent has already moved the fly out of freefly for outcomes 1 to 3, so
					// this join runs once.
					currentHome.recalculateUnitCount();
				}
			}
		}
	}
	/// <summary>
	/// Moves toward the target at twice speed. On contact, or at once if the target is gone, an
	/// active chackTimer spends a life and otherwise the fly dies. With lives 1 and chackTimer
	/// running, the first hit leaves lives at 0 and the fly resumes; the next hit kills it.
	/// </summary>
	private void flyToAim()
	{
		if(myAim!=null)
		{
			transform.position+=(myAim.transform.position-transform.position).normalized*Time.deltaTime*speed*2;
			if(Vector2.Distance(new Vector2(transform.position.x,transform.position.y),new Vector2(myAim.transform.position.x,myAim.transform.position.y))<deathRadius)
			{
				if(chackTimer>0)
				{
					if (lives<=0)
					{
						myDeath();
						
					}
					else
					{
						lives--;
						// If the fly was nearHome before the fight, it goes back as heapfly under
						// FlyToHome so checkParent re-examines the heap.
						if (lastState!=states.nearHome)
						{
							CurrentState=lastState;
						}
						else
						{
							transform.parent=currentHome.FlyToHome.transform;
							CurrentState=states.heapfly;
						}
						noCollision=false;
					}
				}
				else
				{
					myDeath();
				}
			}
		}
		else
		{
			
			if(chackTimer>0)
			{
				if (lives<=0)
				{
					myDeath();
				}
				else
				{
					lives--;
					if (lastState!=states.nearHome)
					{
						CurrentState=lastState;
					}
					else
					{
						transform.parent=currentHome.FlyToHome.transform;
						CurrentState=states.heapfly;
					}
					noCollision=false;
				}
			}
			else
			{
				myDeath();
			}
		}
	}
	/// <summary>
	/// Spawns a fog effect at the death spot, may add a splat and a sound, then destroys this
	/// object and its children.
	/// </summary>
	public void myDeath()
	{
		GameObject fogobj = (GameObject)GameObject.Instantiate(fog);
		fogobj.transform.position=this.transform.position;
		// Range(0,24) yields 0 to 23. Only 0 to 5 spawn a splat, a one-in-four chance, so Hlops
		// needs at least six entries.
		int hlop = UnityEngine.Random.Range(0,24);
		if(hlop<6)
		{
			GameObject hlopObj = (GameObject)GameObject.Instantiate(Hlops[hlop]);
			hlopObj.transform.position=this.transform.position+new Vector3(0,0,-0.05f);
		}
		
		if(!Data.musicOff)
		{
			// Range(0,5) yields 0 to 4, so music needs at least five entries.
			GameObject music =(GameObject) GameObject.Instantiate(this.music[UnityEngine.Random.Range(0,5)]);
			music.transform.position=Camera.main.transform.position;
		}
		Destroy(this.gameObject);
		
	}
	/// <summary>
	/// Runs only within twice the home radius. parentCheckState records the outcome for freeFlying:
	/// 1 means a neutral heap was claimed, 2 means the heap is already ours, 3 means the enemy heap
	/// had no defender and was reset to neutral, and 4 means a fight began. Values below 4 mean
	/// this fly may join the heap.
	/// </summary>
	private void checkParent()
	{
		if(Vector2.Distance(new Vector2(currentHome.transform.position.x,currentHome.transform.position.y),new Vector2(transform.position.x,transform.position.y))<currentHome.radius*2)
		{
			// The three checks are not chained with else. A neutral heap claimed here also passes
			// the next check, so the value left in parentCheckState is 2.
			if(currentHome.Id==0)
			{
				currentHome.Id=myId;
				CurrentState=states.nearHome;
				currentHome.iamInAttack=false;
				
				
				parentCheckState=1;
			}
			if(currentHome.Id==myId)
			{
				CurrentState=states.nearHome;
				
				parentCheckState=2;
			}
			if(currentHome.Id!=0 && currentHome.Id!=myId)
			{
				// A non-null return is the defender this fly will chase. Null means the enemy heap
				// has no one to fight.
				GameObject aim = currentHome.getUnitForFight(this.gameObject);
				
				if(aim==null)
				{
					// The heap drops to neutral with its unit timer reset. The Id 0 branch only
					// claims it on a later call.
					currentHome.Id=0;
					currentHome.UnitTimer=0;
					CurrentState=states.nearHome;
					
					parentCheckState=3;
				}
				else
				{
					parentCheckState=4;
					// Saved so flyToAim can restore the current state if the fly survives.
					lastState=CurrentState;
					CurrentState=states.fight;
					myAim=aim;
					// Blocks OnTriggerEnter pairings while the fight is on.
					noCollision=true;
				}
			}
		}
	}
	/// <summary>
	/// Wander loop around home. The fly always moves along dirrectionObject.up and turns at a fixed
	/// rate toward pointNear; angle / |angle| gives only the turn direction, and at an angle of 0
	/// it does not turn. On reaching the point, outPoint makes the fly overshoot once by up to
	/// currentDistance along +x and +y, and after that it requests a new point from the heap.
	/// </summary>
	private void checkNearHomeFly () {
		// A fetched point is not moved toward until the next call.
		if (watchNewPointNear) {
			pointNear = currentHome.getPointNearHome();
			if(test)
			{
				Debug.Log(pointNear);
			}
			watchNewPointNear = false;
			tmCheck=0;
		} else {
			// angle is the unsigned gap between heading and target. angle2 below 90 means the
			// target lies on the heading's right, so the turn is made negative (clockwise about
			// z).
			float angle = Vector3.Angle(dirrectionObject.transform.up, pointNear-transform.position);
			float angle2 = Vector3.Angle(dirrectionObject.transform.right,pointNear-transform.position);
			if(angle2 < 90)
			{
				angle *= -1;
			}
			// heapfly always uses speed. nearHome uses normalSpeed unless fastHomeComegoust
			// carries a boost over.
			if(CurrentState == states.heapfly)
			{
				transform.position += dirrectionObject.transform.up * speed * Time.deltaTime;
			}
			else if(!fastHomeComegoust)
			{
				transform.position += dirrectionObject.transform.up *normalSpeed* Time.deltaTime;
			}
			else
			{
				transform.position += dirrectionObject.transform.up *speed* Time.deltaTime;
			}
			// Only the sign of angle is used, so the turn rate is always rotateSpeed degrees per
			// second and there is no turn when aligned.
			if(angle != 0)
				dirrectionObject.transform.Rotate(0, 0, rotateSpeed * Time.deltaTime * angle / Mathf.Abs(angle));
			if(test)
			{
				Debug.Log(Vector3.Distance(transform.position,pointNear));
			}
			tmCheck+=Time.deltaTime;
			// Arrival is within 1.3 at any time, or within 2.3 once tmCheck passes 1 s, so a fly
			// circling just out of reach still finishes.
			if(Vector3.Distance(transform.position,pointNear)<1.3f)
			{
				if(!outPoint)
				{
					outPoint=true;
					// Each component is Random.value times currentDistance. With currentDistance 4
					// and values 0.5 and 0.25, the point shifts by (+2, +1, 0).
					pointNear=pointNear+currentDistance*new Vector3(UnityEngine.Random.value,UnityEngine.Random.value,0);
					
				}
				else
				{
					watchNewPointNear = true;
				}
				
			}
			
			if(Vector3.Distance(transform.position,pointNear)<2.3f&&tmCheck>1)
			{
				if(!outPoint)
				{
					outPoint=true;
					pointNear=pointNear+currentDistance*new Vector3(UnityEngine.Random.value,UnityEngine.Random.value,0);
					
				}
				else
				{
					watchNewPointNear = true;
				}
				
			}
		}
	}

	/// <summary>
	/// Only a fly without noCollision in freefly or heapfly reacts to triggers.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(!noCollision)
		{
			if(CurrentState==states.freefly||CurrentState==states.heapfly)
			{
				// Both flies must be on different teams and have no aim. Each then targets the
				// other and sets noCollision, so neither is paired again during the fight. Any
				// collider tagged "unit" is expected to carry a UnitModel.
				if(other.transform.tag=="unit"&&other.GetComponent<UnitModel>().myId!=myId&&other.GetComponent<UnitModel>().myAim==null&&myAim==null)
				{
					other.GetComponent<UnitModel>().lastState=other.GetComponent<UnitModel>().CurrentState;
					other.GetComponent<UnitModel>().CurrentState=UnitModel.states.fight;
					other.GetComponent<UnitModel>().myAim=this.gameObject;
					other.GetComponent<UnitModel>().noCollision=true;
					
					
					lastState=CurrentState;
					CurrentState=UnitModel.states.fight;
					myAim=other.gameObject;
					noCollision=true;
				}
				// Contact with a web zeroes speed until something else sets it, such as goustTimer
				// expiring. The fly is added to the web's units list only once.
				if(other.transform.tag=="pautina")
				{
					speed=0;
					inPaut=true;
					if(!other.GetComponent<Pautina>().units.Contains(gameObject))
					{
						other.GetComponent<Pautina>().units.Add(gameObject);
					}
				}
				
			}
		}
	}
}
