/*
 * Runs the eating screen each frame. OnGUI draws the food category tabs and drawer in a
 * full-height column on the right edge, loading the shared XML table the first time it is needed.
 * Update first slides the TV screen texture toward the state set in Television's static fields. It
 * then raises the Doll's appetite and thirst and posts at most one message through Sentiment,
 * chosen from QuickselectScrollDrawer's static flags and the Doll's vital counts. Finally it
 * refreshes the message, the television and the doll animation. State moves between these classes
 * through static fields; most helper instances are recreated on every call.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EatingScript : MonoBehaviour 
{
	public GUISkin uiQuickselectDrawerGUISkin;
	public GameObject bgImage;
	public int lastAppetite   = 0;
	public int frameNumber    = 0;
	public float frameTimer   = 0.0f;
	/// <summary>
	/// Seconds since this script started updating, summed from deltaTime. Every message-timing
	/// check compares against it.
	/// </summary>
	public float timer;
	/// <summary>
	/// Holds the post time plus sentLength, so each gap check starts counting six seconds after a
	/// message is posted.
	/// </summary>
	public float timeLastSentimentPosted;
	public GameObject tvScreen;
	public Utilities u;
	public XMLLoad x;
	public QuickselectScrollDrawer q;
	public Composite c;
	public Doll d;
	public Television television;
	public Sentiment sentiment;

	/// <summary>
	/// True after a meal until the next idle interval. That interval then reports once on the eaten
	/// group's vital count instead of showing a random tip.
	/// </summary>
	public bool vitalUpdate = true;

	public int updateInterval;

	void Start () 
	{
		PlayerPrefs.SetString("Level", Application.loadedLevelName);
		// The integer overload of Random.Range excludes its upper bound, so the first idle
		// interval is 6 to 11 seconds.
		updateInterval = UnityEngine.Random.Range(6, 12);
		q = new QuickselectScrollDrawer();
		d = new Doll();
		// Looked up once by name. Every TV animation step in Update reads and writes this object's
		// guiTexture pixelInset.
		tvScreen = GameObject.Find("TV Screen");
		
		Doll.perspective        = "front";
		Time.timeScale          = 1;
		q.InstantiateUIBGObjects();
	}

	void OnGUI () 
	{
		u = new Utilities();
		x = new XMLLoad();
		q = new QuickselectScrollDrawer();
		
		GUI.skin = uiQuickselectDrawerGUISkin;
		
		int i;

		// Anchors a full-height group to the right edge, as wide as the scaled 140 plus the
		// scrollbar. For example, if the scaled value is 140 and the scrollbar is 16 wide, the
		// group starts at Screen.width - 156 and is 156 wide.
		GUI.BeginGroup(new Rect(Screen.width - u.OffsetCoordinateByScaledHeight(140) - GUI.skin.verticalScrollbar.fixedWidth, 0,
			u.OffsetCoordinateByScaledHeight(140) + GUI.skin.verticalScrollbar.fixedWidth, Screen.height));
		
		// xmlHashtable is static, so the "uiInit" XML is read on the first GUI pass that finds it
		// null and is reused after that.
		if (XMLLoad.xmlHashtable != null)
			i = q.CreateQuickselectCategorySelector();
		else
		{
			XMLLoad.xmlHashtable = x.ReadXMLIntoHashTable("uiInit");
			i = q.CreateQuickselectCategorySelector();
		}
			
		// The index returned by the category selector decides which drawer contents are drawn.
		q.CreateQuickselectDrawer(i);
		GUI.EndGroup();
	}

	void Update()
	{
		television = new Television();
		// The screen has three cases. If it is opening and not yet open, it slides toward full or
		// target height. If it is opening and already open, it watches for a new target. If it is
		// not opening but is open, it slides shut.
		if (Television.tvScreenOpening)
		{
			if (!Television.tvScreenOpen)
			{
				// With no target height, the inset moves down by four times its height per second,
				// so the slide takes a quarter second. The exact equality test works because
				// Mathf.Max clamps y to exactly -height.
				if (Television.targetHeight == 0)
				{
					Rect inset = tvScreen.guiTexture.pixelInset;
					inset.y = Mathf.Max(tvScreen.guiTexture.pixelInset.y - Time.deltaTime * tvScreen.guiTexture.pixelInset.height * 4, -tvScreen.guiTexture.pixelInset.height);
					tvScreen.guiTexture.pixelInset = inset;
					
					if (tvScreen.guiTexture.pixelInset.y == -tvScreen.guiTexture.pixelInset.height)
						Television.tvScreenOpen  = true;
				}
				else
				{
					// Moves y toward -targetHeight at four target heights per second, then sets
					// height to -y. For example, with target 100, y at 0 and dt of 0.1, y goes to
					// -40, then -80, then max(-120, -100) = -100. The height then matches the
					// target, so the screen counts as open.
					float progBarRect = tvScreen.guiTexture.pixelInset.y - Time.deltaTime * Television.targetHeight * 4;
					Rect inset = tvScreen.guiTexture.pixelInset;
					
					// If the inset is already deeper than the target, it moves back up instead.
					// For example, from y -150 with target 100 and dt 0.1, y becomes min(-110,
					// -100) = -110, then -100.
					if (Television.targetHeight > -tvScreen.guiTexture.pixelInset.y)
					{
						inset.y =	Mathf.Max(progBarRect, 0 - Television.targetHeight);
					}
					else
					{
						inset.y = Mathf.Min(tvScreen.guiTexture.pixelInset.y + Time.deltaTime * Television.targetHeight * 4, 0 - Television.targetHeight);
					}
					
					inset.height = -inset.y;
					tvScreen.guiTexture.pixelInset = inset;
					
					if (tvScreen.guiTexture.pixelInset.height == Television.targetHeight)
					{
						Television.tvScreenOpen = true;
						// Resetting the target lets later open and close steps use the full-height
						// path again.
						Television.targetHeight = 0;
					}
				}				
			}
			else
			{
				// A new target set while the screen is open clears tvScreenOpen, so the next frame
				// slides toward it again.
				if (Television.targetHeight != 0)
				{
					if (tvScreen.guiTexture.pixelInset.height != Television.targetHeight)
						Television.tvScreenOpen  = false;
				}
			}				
		}
		else
		{
			if (Television.tvScreenOpen) 
			{
				if (Television.targetHeight == 0)
				{
					Rect inset = tvScreen.guiTexture.pixelInset;
					// Closing moves y back up at four heights per second, clamped at 0. Reaching
					// exactly 0 marks the screen closed.
					inset.y = Mathf.Min(tvScreen.guiTexture.pixelInset.y + Time.deltaTime * tvScreen.guiTexture.pixelInset.height * 4, 0);
					tvScreen.guiTexture.pixelInset = inset;
					
					if (tvScreen.guiTexture.pixelInset.y == 0)
						Television.tvScreenOpen  = false;
				}
				else
				{
					// A non-zero target while the screen is open and not opening switches back to
					// opening, so the target path above takes over next frame.
					Television.tvScreenOpening = true;
				}
			}
		}

		
		int sizeRatio          = 48;
		
		int secondsInDay       = 86400;
		
		// This local Doll hides the field, and it is the one composited and animated at the end of
		// Update.
		Doll d                 = new Doll();
		
		timer                     += Time.deltaTime;
		
		q = new QuickselectScrollDrawer();

		float sentLength = 6;
		
		// A new Sentiment with a six-second length is made every frame. Posting and updating both
		// go through this instance.
		sentiment = new Sentiment(sentLength);

		Doll.appetite += Time.deltaTime;
		// Thirst rises by 48 × 8 / 86400 per second, which is one unit every 225 seconds. Appetite
		// rises by one per second.
		Doll.thirst   += Time.deltaTime * sizeRatio * 8/ secondsInDay;

		// A hint fires only when both its flag and the three-second gap hold; otherwise checking
		// moves on to the next branch. For example, a post at timer 10 stores 16, so the next hint
		// can come once timer passes 19.
		if (!QuickselectScrollDrawer.drawerHasBeenTouched && (timer - timeLastSentimentPosted > 3))
		{
			sentiment.NewMessage(new string[] {"Click on the tabs to choose a food group and select a food to eat."});
			timeLastSentimentPosted = timer + sentLength;
		}
		else if (!QuickselectScrollDrawer.foodHasBeenTouched && (timer - timeLastSentimentPosted > 3))
		{
			sentiment.NewMessage(new string[] {"Drag your food from the plate to my mouth so I can eat. Pleeeeeeeease!"});
			timeLastSentimentPosted = timer + sentLength;
		}
		else if (QuickselectScrollDrawer.hasEaten)
		{
			// Clearing hasEaten makes each meal produce one reaction. Setting vitalUpdate queues a
			// single report on that group's vital count for the next idle interval.
			QuickselectScrollDrawer.hasEaten = false;
			vitalUpdate = true;

			//this will handle what the character says when you eat
			switch(QuickselectScrollDrawer.foodgroup)
			{
				////If the food selected is grains
				case "grains":
					if (QuickselectScrollDrawer.wholegrain)
					{
						// For example, 2 whole grains out of 4 grain servings gives 0.5, which
						// passes. 1 out of 4 gives 0.25, which takes the else branch.
						if (Doll.vital8 * 1.0f / Doll.vital3 * 1.0f >= .5f) //if whole_grain/total grain>= .5, Thank you!
						{
							// Equal counts mean every grain serving so far has been whole grain.
							if (Doll.vital8 == Doll.vital3)
							{
								sentiment.NewMessage(new string[] {"I can eat some refined grain & still be healthy.", "Thanks to you, I'm on my way to a healthy lifestyle!", "How many Whole Grain foods can you list?"});
								timeLastSentimentPosted = timer + sentLength;
							}else{
								sentiment.NewMessage(new string[] {"I needed that!  I was getting so hungry & Whole Grains help me feel full.", "Wow – are you good or what?  You're giving me the whole grains I need to be healthy!", "Great idea!  Whole Grains are great for my virtual Soy Pal body and yours too!"});
								timeLastSentimentPosted = timer + sentLength;
							}
						}
						else
						{
							sentiment.NewMessage(new string[] {"Thanks!  Let's see if we can make half of my Grain selections Whole Grain!", "You can find how much Whole Grain a food has by looking for 'Whole Grain' on its label."});
							timeLastSentimentPosted = timer + sentLength;
						}

					}
					else	//not whole grain
					{
						// The same whole-grain share test picks the reply when the food just eaten
						// was not whole grain.
						if (Doll.vital8 * 1.0f / Doll.vital3 * 1.0f >= .5f)//if whole_grain/total grain>= .5, Thank you!
						{
							if (Doll.vital8 == Doll.vital3)
							{
								sentiment.NewMessage(new string[] {"One serving of Grains is the size of your fist.", "How many Whole Grain foods can you list?"});
								timeLastSentimentPosted = timer + sentLength;
							}else{
								sentiment.NewMessage(new string[] {"I'd convert a pizza into 'every day' food by using a Whole Grain crust, low-fat cheese,  olives, & veggie toppings.", "We're right on track!  Just make sure at least half of my 5 required daily servings of Grain comes from Whole Grains!"});
								timeLastSentimentPosted = timer + sentLength;
							}
						}
						else
						{
							sentiment.NewMessage(new string[] {"Next time, try a Whole Grain instead!", "Try to eat more whole grain.  It should be more than half of your servings."});
							timeLastSentimentPosted = timer + sentLength;
						}
					}
					break;
				////If food selected is a fruit
				case "fruits":
						sentiment.NewMessage(new string[] {"Super!  Fruits are a great replacement for junk food.", "Dried fruit makes a quick, easy & healthy snack!", "Did you know that eating fruits on a warm day will help keep you hydrated?", "Yum!  That was DELICIOSO!", "A handful of berries makes an easy, portable snack.", "Thirsty?  Drink a glass of 100% fruit juice!", "Can you fill my plate with half fruits &  vegetables?", "How many different colors of fruit have you eaten today?", "Great!  Three servings of fruit a day will help me have a healthy lifestyle.", "The Fabulous Fruit -- a fantastic way to feed that 'sweet tooth!'"});
						timeLastSentimentPosted = timer + sentLength;
					break;
				////If food selected is a veggie
				case "veggies":
					// The soy flag picks the soy lines. The timestamp below is reset whichever
					// list is used.
					if (QuickselectScrollDrawer.soy)
					{
						sentiment.NewMessage(new string[] {"Soybeans have been eaten in China for over 5,000 years – & are credited for their population's longevity & heart health.", 
							"Yay! By eating 1-2 servings of soy a day in my teenage years I'll be up to 50% less likely to get breast cancer! Thanks!"});
					}else{
						sentiment.NewMessage(new string[] {"Eat 4 servings of vegetables every day to build a healthy body for life.", 
							"What a wonderful world! The more colorful your vegetables, the healthier they are!", "Dark green leafy vegetables are some of the most nutritious ones.", "Good choice!  Cheers!",
							"Roses are red, violets are blue.  Vegetables are superb for you!", "Don't forget to drink your veggies! 100% vegetable juice counts as a serving of vegetables.",
							"Eat more beans & peas to get more fiber in your diet.", "Try raw veggies for a healthy snack.", "Vary your veggies!  Green, red, orange, yellow...  Try them all", 
							"Aim for filling half my plate with fruits & veggies.  Please! :D", "Do you know what ½ cup of vegetables looks like?", 
							"A general rule is that a serving of vegetables is the size of your fist."});
					} 
					timeLastSentimentPosted = timer + sentLength;
					break;
				////If food selected is a protein			
				case "proteins":
					if (QuickselectScrollDrawer.soy)
					{
						sentiment.NewMessage(new string[] {"Soy is unique because it's a 'complete protein' containing all 9 amino acids essential to human life.", 
							"Did you know soybeans have ZERO fat & cholesterol?", "Soybeans are a good source for fiber.", 
							"Thanks! Soy contains the type of fat that's good for me!  Yes, there really are fats that are not only good for our bodies, but necessary for them!", 
							"Soy doesn't have any cholesterol in it.  In fact, only foods from animals have cholesterol in them like meat, cheese & eggs!",
							"Thanks for choosing soy! Good food choices reduce my risks for heart disease & high blood pressure."});
					}else{
						sentiment.NewMessage(new string[] {"Give me lean protein!", "A healthy lifestyle includes at least 8 ounces of seafood a week, which means eating it for 2 to 3 meals.",
							"Soy Foods like Tofu, Tempeh or Edamame are great lean protein options!", "Did you know Protein's brain food?  It is!",
							"Yay! Thanks for giving me lots of energy by feeding me foods high in protein. :)", "Beans & peas may be vegetables, but they're also high in protein!",
							"I love nuts & seeds for a high-protein snack.", "Lean protein can be as simple as broiling meat, instead of frying it, so the fat will drain off.",
							"Taking the skin off chicken or turkey before its cooked will cut over half its fat.", "Eat protein to feel energized!", "How many lean proteins can you think of?",
							"The arteries become narrower when Cholesterol builds up in them -- & the more build-up, the harder it is for the heart to pump blood through them.",
							"A healthy heart can lead to a longer, more active life!", "Fried foods have fat in them."});
					}
					timeLastSentimentPosted = timer + sentLength;
					break;
				////If food selected is a dairy		
				case "dairy":
					if (QuickselectScrollDrawer.soy)
					{
						sentiment.NewMessage(new string[] {"My bones thank you for helping me drink milk!  Soy Milk!", "Calcium-fortified soy products are excellent!", 
							"There are so many Soy foods available now to fill our lean Dairy options like Soy Cheese, Soy Milk, Soy Ice Cream, Soy Yogurt... Mmmm... Sounds good just thinking about 'em!"});
					}else{
						sentiment.NewMessage(new string[] {"I can reach a healthy lifestyle by have 3 servings of low-fat or skim dairy choices a day.", "Be careful not to eat too many high-fat dairy products!", 
							"Calcium is one of the most important nutrients in milk.", "By the time you're 18, your bones are done building. Now's the time to get enough calcium & exercise to build bones that last a lifetime!",
							"Three servings of Dairy a day makes for a healthy lifestyle.",	"Fat can hide in foods like cheese, sauces, cream, gravy, & butter."});
					}
					timeLastSentimentPosted = timer + sentLength;
					break;
				////If food selected is a beverage
				case "beverages":
					// The water flag picks between praise and lines nudging toward water.
					if (QuickselectScrollDrawer.water)
					{
						sentiment.NewMessage(new string[] {"Ahhh... Cool, refreshing water.", "Good choice!  Water is much healthier than sugary drinks!",
							"Over half of the human body is made of water.", "Dehydration doesn't just affect the body, it affects our mind!  It can affect the brain's serotonin levels, lead to mental fatigue, & cause memory problems & confusion.",
							"Dehydration can cause stress – just what we DON'T need, huh?", "Did you know that artificial sweeteners can cause dehydration?", "Dehydration's symptoms include fatigue, headache, dry mouth, muscle weakness, dizziness & lightheadedness.",
							"To drink water throughout the day means 3 – 4 cups have to be drunk during school hours."});
					}else{
						sentiment.NewMessage(new string[] {"Next time, try a glass of water instead!", "The warmer the temperature, the more water a body needs to stay hydrated.",
							"Stay alert!  Stay hydrated!", "If you're feeling extra warm, make sure to drink enough fluids!",
							"Squeeze an orange or lemon slice into a glass of water for an extra treat.", "It's easy being green! Carry a recyclable or reusable water bottle with you throughout the day!"});
					}
					timeLastSentimentPosted = timer + sentLength;
					break;
					
				case "sometimesFoods":
					sentiment.NewMessage(new string[] {"Thanks!  Next time, I wouldn't mind a fruit or veggie instead!", "I wouldn't mind trying a high-protein snack next time.",
						"If you want to be healthy, some foods can't be eaten daily.", "Treat yourself to a 'Sometimes Food' once in awhile.",
						"Don't feel deprived! By allowing yourself a 'Sometimes Food' occasionally, you boost your chances of reaching your long-term fitness goals.", "Can you make your 'Sometimes Food' into an 'Every Day' food?",
						"Try replacing one ingredient of a recipe with Soy.", "Eating healthy may not mean giving up your favorite foods, just adjusting its ingredients!",
						"Making small adjustments in the way your food is prepared & eaten can make a big difference in your health!","Thank you for the treat!  When my Soy Pal Family eats together, I'm not just getting better food choices for myself.  You're helping my whole family improve their health as well!  ;)"});
					timeLastSentimentPosted = timer + sentLength;
					break;
					
				// An unlisted food group posts nothing and leaves the timestamp unchanged.
				default:
					break;
			}
		}
		else if (timer - timeLastSentimentPosted > updateInterval)
		{
			// The idle wait is rerolled each time this branch runs, whether or not anything is
			// posted.
			updateInterval = UnityEngine.Random.Range(6, 12);
			if(vitalUpdate)
			{
				// Cleared before the switch, so only one vital report follows each meal.
				vitalUpdate = false;

				// Uses the group of the last food eaten. Being below that group's max, exactly at
				// it, or over it each has its own lines; each comparison reads that group's own
				// vital and max fields.
				switch(QuickselectScrollDrawer.foodgroup)
				{
					case "fruits":
						if (Doll.vital1 < Doll.vital1MaxLength)	//if the character is under the vital max
						{	
							sentiment.NewMessage(new string[] {"Thanks, I needed that!  I need at least 3 servings of fruit in a day!", "I'm still hungry.  Give me more fruit, please!"});
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital1 == Doll.vital1MaxLength)
						{
							sentiment.NewMessage(new string[] {"All right!  I've eaten all the fruit I need!"});	//all the fruit I need
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital1 > Doll.vital1MaxLength)	
						{
							sentiment.NewMessage(new string[] {"I might have over-did it a little.  But, hey, better to fill up on Fruit than other stuff that's not so good for me!", "That's enough! I don't need any more fruit!"});	//no more!
							timeLastSentimentPosted = timer + sentLength;
						}
						break;

					case "veggies":
						if (Doll.vital2 < Doll.vital2MaxLength)	//vital max
						{			
							sentiment.NewMessage(new string[] {"Great! Veggies! I need at least 4 half cup servings of vegetables in a day.", 
								"I could use some more vegetables!", "I've got a hankerin' for veggies!  More please!"});
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital2 == Doll.vital2MaxLength)
						{
							sentiment.NewMessage(new string[] {"Perfect!  That's all the veggies I need for today. "});
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital2 > Doll.vital2MaxLength)	//no more
						{
							sentiment.NewMessage(new string[] {"I'm full. I don't need any more veggies."});
							timeLastSentimentPosted = timer + sentLength;
						}
						break;
							
					case "proteins":
						if (Doll.vital4 < Doll.vital4MaxLength)	//vital max
						{
							sentiment.NewMessage(new string[] {"That was good!  I need 5 one-ounce servings of Protein every day!",
								"Protein!  Give me Protein!  I'm hungry for Protein!"});
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital4 == Doll.vital4MaxLength)
						{
							sentiment.NewMessage(new string[] {"Cheers! You've eaten all 5 of your recommended servings of Protein!"});	//all the protein I need
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital4 > Doll.vital4MaxLength)
						{
									//no more
							sentiment.NewMessage(new string[] {"I've eaten too much Protein & I don't feel so well. Next time, how about a fruit or vegetable instead?"});
							timeLastSentimentPosted = timer + sentLength;
						}
						break;
							
					case "dairy":
						if (Doll.vital5 < Doll.vital5MaxLength)	//vital max
						{
							sentiment.NewMessage(new string[] {"That was goooood!  You know, I need 3 servings of dairy a day... Can I have it now?"});
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital5 == Doll.vital5MaxLength)
						{
							sentiment.NewMessage(new string[] {"My daily dairy's done!  Say that 10 times in a row as fast as you can!"});	//all the dairy I need
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital5 > Doll.vital5MaxLength)
						{
									//no more
							sentiment.NewMessage(new string[] {"Now we're into overkill!  I've already met my daily dairy requirements!"});
							timeLastSentimentPosted = timer + sentLength;
						}
						break;
							
					case "beverages":
						if (Doll.vital6 < Doll.vital6MaxLength)	//vital max
						{
							sentiment.NewMessage(new string[] {"Wow am I thirsty! Can I drink some more?", "Can I have some water? I need at least 8 glasses a day.", 
								"I could sure drink some more.  Can you give me a glass of water?"});
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital6 == Doll.vital6MaxLength)
						{
							sentiment.NewMessage(new string[] {"Thank you! Fantabulous job!  I've drunk all 8 of the beverages I need!"});	//all the beverages I need
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital6 > Doll.vital6MaxLength)
						{
									//no more
							sentiment.NewMessage(new string[] {"Okay, let's not go overboard.  I've already drunk as much as I need!", "No more, please!  My thirst has been quenched!",
								"I don't need more than 8 beverages in a day."});
							timeLastSentimentPosted = timer + sentLength;
						}
						break;

					case "grains":
						if (Doll.vital3 < Doll.vital3MaxLength)	//vital max
						{
							sentiment.NewMessage(new string[] {"That was delicious, but I'm still hungry. Can I have some more?", 
								"Mmm!  I still haven't had my 5 servings for the day.", "I'm famished! Can you feed me a Whole Grain next?"});
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital3 == Doll.vital3MaxLength)
						{
							sentiment.NewMessage(new string[] {"That's all 5 servings of Grain I need in a day!"});
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital3 > Doll.vital3MaxLength)	//no more
						{
							sentiment.NewMessage(new string[] {"That's more than I need!", "Please, no more grain! I've had enough!", 
								"That's too much! I only needed 5 servings of grain! Please, no more!"});
							timeLastSentimentPosted = timer + sentLength;
						}
						break;

					case "sometimesFoods":
						// Only a count past the maximum gets the overeating message.
						if (Doll.vital7 == Doll.vital7MaxLength)
						{
							// A sometimes-foods count below the max posts nothing and keeps the
							// old timestamp, so a tip can follow as soon as the rerolled interval
							// has passed.
							sentiment.NewMessage(new string[] {"Mmm, a treat!  That's all the 'Sometimes Foods' I need, though."});
							timeLastSentimentPosted = timer + sentLength;
						}
						else if (Doll.vital7 > Doll.vital7MaxLength)
						{
							sentiment.NewMessage(new string[] {"Wow, I don't feel so good.  I ate more 'Sometimes Foods' than I should have.", "NO MORE, PLEASE!", 
							"I feel bloated.  I've had too much 'Sometimes Foods' to eat!"});
							timeLastSentimentPosted = timer + sentLength;
						}
						break;

					default:
						break;

								
				}	//end switch statement
				
			}
			else
			{
				///Show randomized tips until a choice has been made
				sentiment.NewMessage(new string[] 
					{"IMHO, keeping a food & fitness journal helps me stay focused on my health & wellness.",
					"To take charge of your body you need to know what a serving looks like!",
					"I'm your Soy Pal.  Healthy choices can make me feel fit – in body & mind!",
					"Our bodies will stay with us a long time! Help me get the right combo of foods & activities! :)",
					"I want to eat right because I want lots of energy so I can learn & play!",
					"We are responsible for our body's health.  No one else can do it for us.",
					"Your mission, if you decide to accept it, is to put together a healthy day of food & activities for your Soy Pal, ME!  Help me get the most points!",
					"You can learn about yourself by journaling what you eat, your exercise, & how you feel.",
					"Eating dinner with your family not only creates some quality time together -- it can help us avoid overeating!",
					"Who doesn't like to eat food that looks good?  Presentation is half the experience!",
					"To help in managing your portions, try using a smaller plate.",
					"How do YOU make eating an enjoyable experience?",
					"How does staying active make you feel?  I definitely have BETTER MOODS\t when I'm in the habit of being active daily!",
					"Watch & see how your daily food & activity makes you feel.  You might be in for a few surprises!",
					"Physical activity & hot weather will increase how much Water the body needs.",
					"Water needs to be drunk before, during & after exercise -- & that goes for playing, too!",
					"Our drinks account for 70 – 80% of our water intake during the day. What foods can you think of that have water in them?",
					"Do you carry a Water bottle?",
					"What kind of Water bottles do your friends use?",
					"IMNSHO, keeping water chilled in the fridge tastes wonderful!",
					"I like adding a squeeze of lemon or lime juice to my Water."});
				// Reached when no meal report is pending. A tip is posted each time the idle
				// interval elapses, and this reset starts the next wait.
				timeLastSentimentPosted = timer + sentLength;
			}
		}
		
		// These steps run every frame, whichever message branch was taken.
		sentiment.UpdateMessage();
		// frameTimer gains 24 per second and is floored to a whole frame number. For example,
		// after 2 s the face gets frame 48.
		frameTimer            += Time.deltaTime * 24;
		frameNumber            = Mathf.FloorToInt(frameTimer);
		television.UpdateMessage();
		d.CompositeBody();
		d.AnimateFace(frameNumber);
	}
}
