/*
 * Fills a results label on Start according to its object's name, reading counts from
 * Level.theLevel. Each line shows a count and its points: 150 per headshot, 100 per kill, 10 per
 * second left, 5 per life, 400 per plane and 300 per tank. TotalScore sums those products as
 * integers, left to right, before the final string.Empty turns the sum into text. Objects with any
 * other name keep their text.
 */
using UnityEngine;

public class SetScores : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if(gameObject.name=="HeadScore"){
			gameObject.GetComponent<UILabel>().text = Level.theLevel.headShootNum+ " X 150";
		}
		else if(gameObject.name=="KillScore"){
			gameObject.GetComponent<UILabel>().text = Level.theLevel.usalKillNum+ " X 100";
		}
		else if(gameObject.name=="TimeScore"){
			gameObject.GetComponent<UILabel>().text = Level.theLevel.secondsLeft+ " X 10 ";
		}
		else if(gameObject.name=="TotalScore"){
			// The total adds every line, e.g. 1 head, 2 kills, 1 tank, 1 plane, 10 s and 50 life
			// give 150+200+300+400+100+250 = 1400.
			gameObject.GetComponent<UILabel>().text = Level.theLevel.lifeLeft*5 +
				Level.theLevel.secondsLeft*10 +
					Level.theLevel.headShootNum*150+
					Level.theLevel.usalKillNum*100+
					Level.theLevel.planeKillNum*400+Level.theLevel.tankKillNum*300+
					string.Empty;

		}
		else if(gameObject.name=="LifeScore"){
			gameObject.GetComponent<UILabel>().text = Level.theLevel.lifeLeft + " X 5 ";
		}
		else if(gameObject.name=="planeScore"){
			gameObject.GetComponent<UILabel>().text = Level.theLevel.planeKillNum + " X 400";
		}
		else if(gameObject.name=="tankScore"){
			gameObject.GetComponent<UILabel>().text = Level.theLevel.tankKillNum + " X 300";
		}

		
	}
}
