/*
 * Runs a computer opponent. After a start delay, and then every aiBrainTime seconds, makeSomething
 * refreshes each rival's strength into the lists id and othersPowers, which are index-aligned and
 * built once by getOthers. It then gathers this AI's homes and every other home, and
 * findAttackLinesAndGo scores each move from a home of this AI to a nearby home. The best move is
 * sent through Home.makeHeap, but only when its score beats minPrior.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI : MonoBehaviour {
	public float aiBrainTime;
	private float thinkTimer;
	public int AiId;
	public float distanceToLook;
	public int myPower;
	/// <summary>
	/// Entry i holds the last computed strength of team id[i]; getOthersPower rewrites it in place
	/// and never changes the length.
	/// </summary>
	public List<int> othersPowers;
	public List<int> id;
	public List<GameObject> myhomes;
	public List<GameObject> othersHomes;
	/// <summary>
	/// Seconds since Start; the Flower and power rules in findAttackLinesAndGo change their weights
	/// at 10, 30, 40 and 70 seconds.
	/// </summary>
	private float timerStart;
	private float randomAiCoef;
	public float minPrior;
	// Use this for initialization
	void Start () {
		othersPowers = new List<int>();
		id = new List<int>();
		getOthers();
		// The first decision comes 4 seconds later than the regular interval.
		thinkTimer = aiBrainTime+4.0f;
		// Set once per AI between -0.2 and 1.2; it scales the power-gap term, so a negative value
		// flips that term's sign.
		randomAiCoef = Random.Range(-0.2f,1.2f);
		// The int overload of Random.Range leaves out its maximum, so minPrior ends up between 13
		// and 22.
		minPrior = 15f+Random.Range(-2,8);
	}
	
	// Update is called once per frame
	void Update () {
		thinkTimer-=Time.deltaTime;
		if(thinkTimer<0){
			makeSomething();
			thinkTimer = aiBrainTime;
		}
		timerStart+=Time.deltaTime;
	}
	public void makeSomething(){
		//big load—get All power!!!!!!!!!
		getOthersPower();
		myhomes = new List<GameObject>();
		othersHomes = new List<GameObject>();
		getPowerTeam(AiId,0,true);//load my power and list
		findAttackLinesAndGo();
	}
	public void findAttackLinesAndGo(){
		GameObject target = null;
		GameObject myTarget = null;
		float targetPrior = 0;
		foreach(GameObject mh in myhomes){
			// Only a home holding more than one unit, and not named Flower, can send units.
			if(mh.GetComponent<Home>().unitCount>1 && mh.name != "Flower"){
				foreach(GameObject h in othersHomes){
					if(Vector3.Distance(mh.transform.position,h.transform.position)<distanceToLook){
						//find a target
						//calck prior
						float prior = 0;
						//filter other shitty actions
						//if other is in attack
						if(h.GetComponent<Home>().iamInAttack && h.name != "Flower"){
							// A home already under attack loses 20, and more if its attacker
							// outnumbers it: attacker 12 and target 5 give -(12-5+4)*5 = -55.
							prior-=20;
							if(h.GetComponent<Home>().Attacker!=null){
								prior-=(h.GetComponent<Home>().Attacker.GetComponent<Home>().unitCount-h.GetComponent<Home>().unitCount+4)*5;
							}
						}
						// Taken together, a Flower scores -20 before 10 s, -10 from 10 s to 30 s
						// and +5 after 30 s; at exactly 30 s none of these rules applies.
						if(timerStart < 30f  && h.name == "Flower"){
							prior-=10;
						}
						if(timerStart > 30f  && h.name == "Flower"){
							prior+=5;
						}
						if(timerStart < 10f  && h.name == "Flower"){
							prior-=10;
						}
						// getPower returns 0 both for an id not in the list and for a team whose
						// strength is 0; such a target gets +30 unless it is a Flower.
						if(getPower(h.GetComponent<Home>().Id)!=0){
							//to power
							if(myPower!=0){
								float targetPower = getPower(h.GetComponent<Home>().Id);	

								//i am strong
								if(targetPower>0){
									// A stronger rival lowers the score by half the weighted gap;
									// after 40 s a quarter is added back and after 70 s another
									// quarter, so late in the match the term cancels out.
									prior-=((targetPower-myPower)*randomAiCoef)/2;
								}
								if(timerStart > 40f){
									prior+=((targetPower-myPower)*randomAiCoef)/4;
								}
								if(timerStart > 70f){
									prior+=((targetPower-myPower)*randomAiCoef)/4;
								}
							}
						}else{
							if(h.name != "Flower"){
								prior+=30;
							}
						}

						//end of filter
						//clack dist
						prior+=20-Vector3.Distance(mh.transform.position,h.transform.position);
						//clack unit diff
						
						prior+=(-h.GetComponent<Home>().unitCount+mh.GetComponent<Home>().unitCount+Random.Range(-2,2))*2;
						//decrice prior to min units
						if(mh.GetComponent<Home>().unitCount<10){
							prior-=6;
						}
						//compare prior
						if(prior>targetPrior){
							myTarget = mh;
							target = h;
							targetPrior = prior;
						}
					}
				}
				// This second pass scores moving units between this AI's own homes.
				foreach(GameObject mh2 in myhomes){
					if(Vector3.Distance(mh.transform.position,mh2.transform.position)<distanceToLook){
						//find a target
						//calck prior
						float prior = 0;
						//filter other shitty actions
						//if other is in attack
						if(mh2.GetComponent<Home>().iamInAttack && mh2.name != "Flower"){
							prior+=10;
						}
						// For a different home the score restarts at 10, then adds closeness and
						// twice the sender's unit lead; a destination above 10 units loses 10.
						if(mh != mh2){
							prior=10;
							prior+=20-Vector3.Distance(mh.transform.position,mh2.transform.position);
							prior+=(-mh2.GetComponent<Home>().unitCount+mh.GetComponent<Home>().unitCount)*2;
							if(mh2.GetComponent<Home>().unitCount>10){
								prior-=10;
							}
						}
						
						//compare prior
						if(prior>targetPrior){
							myTarget = mh;
							target = mh2;
							targetPrior = prior;
						}
					}
				}
			}
		}
		//if prior>min then go
		if(targetPrior>minPrior && target!=null && myTarget!= null){
			//make a target
			myTarget.GetComponent<Home>().makeHeap(target,target.transform.position);
		}
	}
	/// <summary>
	/// Linear search of id; the match's position selects the entry in othersPowers.
	/// </summary>
	public int getPower(int _id){
		//get Power other
		int index = 0;
		foreach(int i in id){
			if(i == _id){
				return othersPowers[index];
			}
			index++;
		}
		return 0;
	}
	/// <summary>
	/// Strength is the number of "unit" objects whose myId matches, plus 15 per home; for example 3
	/// units and 2 homes give 33. Every home with another Id is appended to othersHomes, whatever
	/// myTeam is.
	/// </summary>
	public void getPowerTeam(int id,int n,bool myTeam){
		int power =0;
		//find all NON active units
		foreach(GameObject unit in GameObject.FindGameObjectsWithTag("unit")){
			if(unit.GetComponent<UnitModel>()!=null){
				if(unit.GetComponent<UnitModel>().myId == id){
					power++;
				}
			}
		}
		//find all homes
		foreach(GameObject home in GameObject.FindGameObjectsWithTag("home")){
			if(home!=null){
				if(home.GetComponent<Home>().Id == id){
					if(myTeam){
						myhomes.Add(home);
					}
					power+=15;
				}else{
					othersHomes.Add(home);
				}
			}
		}
		if(!myTeam){
			othersPowers[n] = power;
		}else{
			myPower = power;
		}
	}
	/// <summary>
	/// The player, id 1, always sits at index 0, followed by each other AI found by the "ai" tag;
	/// it runs once from Start.
	/// </summary>
	public void getOthers(){
		id.Add(1);//player
		othersPowers.Add(0);
		foreach(GameObject ai in GameObject.FindGameObjectsWithTag("ai")){//ai
			if(ai.GetComponent<AI>().AiId!=AiId){
				id.Add(ai.GetComponent<AI>().AiId);
				othersPowers.Add(0);
			}
		}
	}
	public void getOthersPower(){
		for(int i=0;i<id.Count;i++){
			getPowerTeam(id[i],i,false);
		}
	}
}
