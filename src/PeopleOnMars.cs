/*
 * Drives one settler on Mars. Awake gives each instance a random scale, heading, speed and hop
 * duration. Mars calls SetOnSurface right after instantiating it, which snaps it to the ground
 * below or deactivates it. Only settlers flagged as just landed then hop across the surface in
 * FixedUpdate until their progress timer reaches 1. Update reports to Mars every 0.2 seconds so
 * Mars can drop it from its speaker list. MakeSpeechBubble, called by Mars, shows a random line in
 * a bubble animation and then tells Mars the bubble is over.
 */
using System.Collections;
using UnityEngine;

public class PeopleOnMars : MonoBehaviour {
    /// <summary>
    /// Set only by SetOnSurface; true for settlers created through Mars.LandPeople.
    /// </summary>
    bool m_justLanded;
    Vector3	m_dir;
    float m_speed;
    float m_origSpeed;
    /// <summary>
    /// Speed for the opening burst of a hop; m_origSpeed is restored afterwards.
    /// </summary>
    float m_multipliedSpeed;
    float m_moveTime;
    /// <summary>
    /// Hop progress from 0 to 1, advanced each fixed step by the step time divided by m_moveTime.
    /// </summary>
    float m_timer;
    /// <summary>
    /// Limits the ground-normal alignment of a hop to its first raycast hit.
    /// </summary>
    bool m_rotated;

    public Animation m_speechBubble;
    public AnimationClip m_speechBubbleClip;
    public TextMesh m_text;
    /// <summary>
    /// Seconds since the last report to Mars, compared against 0.2 in Update.
    /// </summary>
    float m_checkAreaTimer = 0f;

    string[] m_speechBubbleTexts = 
    {
        "Never go close to\na rocket engine when\nit's running.",
        "The air sure feels\nthin here... HELMET!",
        "How do I get back?\nCan we have an update\nin the game?",
        "My poop froze to\nspace diapers.",
        "An atmosphere would\nbe nice. And water.",
        "Quite hot in here.\nOh, it's just fever.\nDoctor!",
        "The acid fog makes\nmy butt burn.",
        "I was promised a\njacuzzi. What? We are\nWHERE?!",
        "I wish I brought\nmy winter jacket.",
        "Where is Curiousity?!",
        "No aliens found yet.\nDrake, fix your\ncalculations!",
        "Why did I come here?",
        "The Earth looks so\nsmall. Like a spec\nof dust.",
        "We have to science\nthe sh*t out of this!",
        "I miss my kids...",
        "When is the\nbreakfast served\nhere?",
        "When will Elon come?",
        "Fear our herbalism\npowers, Mars!",
        "In your nose,\nNeil Armstrong.",
        "Do we have a\n4-years-plan to\nsurvive?",
        "I can hear my\nown heartbeat.",
        "You watch us.\nCan you help?",
        "Art is the tree of\nlife. Science is the\ntree of death.",
        "Somewhere, something\nincredible is waiting\nto be known.",
        "Look I found\nmokedigomon! cp 4000.",
        "I'd rather be a\nrising ape than a\nfalling mushroom.",
        "When in doubt,\ngo to mars.",
        "Open your eyes\nand then open your\neyes again.",
        "Do we have to\nstay here for\n100 months?",
        "Please play me the\n1st Movement of\nElgar's Cello Concerto!",
        "Manchester by\nthe Mars.",
        "I can't be a\nguardian to all\nthese people!",
        "Max R. Can you\nmake a song to\nour arrival?",
        "This is my\ndestiny!",
        "Great are the stars,\nand man is of no\naccount to them.",
        "I can see matrix\nof storms and stars.",
        "Let's hope Last\nMen are not the\nmen they were.",
        "I've just picked up a\nfault unit. It's going to\ngo 100% failure.",
        "Open the pod bay\ndoors, I want\nback!",
        "We are teetering\nat the edge of\na catastrophe.",
        "Hey! I found\na hatch!",
        "I can sing Daisy\nwhile we are here.",
        "I am completely\noperational and\nfunctioning perfectly.",
        "I'm afraid. I'm\nafraid, my mind is\ngoing. I can feel it.",
        "A month ago,\nintelligent life on\nEarth was discovered.",
        "That's why we\nare here.",
        "Can you see?\nIt’s full of stars.",
        "The thing is hollow\nand it goes on\nforever.",
        "I wish to make\nan apple pie from\nscratch.",
        "The cosmos is within\nus. We are made\nof star-stuff.",
        "Vastness of space\nand the immensity\nof time, finally here.",
        "The visions we\noffer our children\nshape the future.",
        "There's nothin' here.\nThere's nothin' here.\nYou can't see it.",
        "Love your kids,\nI left mine on\nEarth.",
        "You be good.\nSee you tomorrow.\nI love you.",
        "Oh, do not cry.\nBe good children.",
        "Well, this is\ncertainly a pleasant\nsurprise.",
        "Curtain! Fast music!\nLight! Ready for the\nlast finale!",
        "Who used\nMonopropellant\nhydrazine for fuel?!",
        "Telemetry data coming\nin via HGA, X-Band.",
        "EM-3 roger,\nlanding good.",
        "MTV worked fine.\nLanding was rough,\nthough.",
        "TLI approximated\nHohmann transfer bit\nlate.",
        "TMI Burn green.\nJust like MAVEN.",
        "Deterioration of\natmosphere increased.",
        "MAG measures heavy\nsolar winds.",
        "SEP informs lots of\nebergatic particles.",
        "SWEA data link up.\nAll green.",
        "Just as SHARAD probed.\nThere is something here!",
        "Chlorite minerals!\nI found them.",
        "SDST transponder\nbeacon tone OK.",
        "Differential one-way\nranging for X-band\nnot functioning.",
        "We landed on\nPlanum Boreum?",
        "Verified annuar\ncloud to be a\ndoughnut.",
        "Verying the Abalos\nUndae erosion.",
        "I can see the\nkatabatic spiraling,\nit's beautiful!",
        "Now towards\nChasma Australe!",
        "One geyser on\nDark dune spotted\n50km from here.",
        "The message from\nHD164595 is real!\nI can see them!",
        "H C N O P 1 6 7 8 15",
        "Pyrimidine and purine\ndegradation started...",
        "This is an\ninteresting place to be.\nI recommend it.",
        "Failure is an\noption here.",
        "We have a strict\n'no-douchebags policy'\nat Mars.",
        "I can now Die\non Mars, just not\non impact.",
        "We are waiting you\nhere. Come say hello.",
        "Now I can wake\nup and be excited\nabout the future!",
        "Humanity's position\non this planet\ndepend now on us.",
        "This is the chance\nto fulfill a dream.",
        "Now off to make\nlife multi-planetary.",
        "Starting\nterraforming stage\none.",
        "Hey! Found a box.\nIt has a question\nmark on it!",
        "One man writes a\nnovel. One man goes\nto Mars.",
        "Not many joys in\nlife that can equal the\nfeeling of being here.",
        "Adventures of\nimagination tend to\nupset those without.",
        "Hi, I'm Wark Matney\nand I'm still alive.",
        "Inside an old person\nis a kid wondering\nwhat happened.",
        "Fair conclusion to\nthis brief music\nthat is man.",
        "Hello, Mars.",
        "Still no Elon?\nHuh...",
        "I was told\nthere'd be candy...",
        "Then came\nthe night of the\nfirst falling star.",
        "Almost before we\nknew it, we had\nleft the ground.",
        "Shining crescent\nfar beneath the\nflying vessel.",
        "The face of the\nmoon seems to be\nin shadow.",
        "I stare through\nthe window at\nthe stars.",
        "The sky is\ncloudless and of\na deep dark blue.",
        "The spectacle\nbefore us was\nindeed sublime.",
        "Time is an\nillusion. Lunchtime\ndoubly so.",
        "Those who believe\nin telekinetics,\nraise my hand.",
        "When you die,\nlife passes your eyes.\nIt's called living.",
        "I am only a puppet.\nBut you don't realize\nthat you are.",
        "I hoped for nothing.\nAnd yet I lived in\nexpectation.",
        "I think the first\njourney to Mars\nwas very dangerous.",
        "The risk of\nfatality was\nvery high.",
        "Most inspiring\nthing that I can\npossibly imagine.",
        "Life is more\nthan just solving\nproblems every day.",
        "Wake up and be\nexcited about the\nfuture.",
    };


    void Awake() {
        //make sure size of each guy varies a bit
        float scale = Random.Range(0.8f, 1.0f);
        // Multiplies the prefab's own scale, so each settler ends up 80 to 100 percent of it.
        transform.localScale *= scale;

        //yes, the movement is very simple and quick hack
        m_dir.x			= Random.Range(-1f, 1f);
        // m_dir.y stays 0 and the vector is not normalized, so its length, from 0.2 up to about
        // 2.24, also scales hop speed; z is always negative, so every hop heads toward -z.
        m_dir.z			= Random.Range(-2f, -0.2f); //we want the N(orth)ish up on the xz-map

        m_speed			= Random.Range(1f, 1.5f);
        m_origSpeed		= m_speed;
        // Six times the base speed, for example 1.2 becomes 7.2.
        m_multipliedSpeed = m_speed * 6f;	//since we are going as a jetpack

        // A hop lasts this many seconds, since m_timer grows by step time divided by m_moveTime.
        m_moveTime		= Random.Range(3f, 5f);
    }

    public void MakeSpeechBubble() {
        StartCoroutine(SpeechBubbleSequence());
    }

    IEnumerator SpeechBubbleSequence() {
        // The int overload of Random.Range excludes its upper bound, so every index of the array
        // can be drawn and none falls outside it.
        string text = m_speechBubbleTexts[Random.Range(0, m_speechBubbleTexts.Length)];
        m_text.text = text;

        m_speechBubble.gameObject.SetActive(true);
        // The clip is played by name, so it has to be one of the clips on m_speechBubble.
        m_speechBubble.Play(m_speechBubbleClip.name);
        // Yields once per frame until the clip stops.
        while(m_speechBubble.isPlaying)
            yield return null;

        m_speechBubble.gameObject.SetActive(false);
        // Clearing the flag last means Mars picks the next speaker only after this bubble is
        // hidden.
        Mars.Instance.SetSpeechBubbleActive(false);
    }

    void Update() {
        // The first report comes about 0.2 seconds after spawn; resetting to 0 drops any
        // overshoot, so reports can be slightly more than 0.2 seconds apart.
        if(m_checkAreaTimer >= 0.2f) {
            Mars.Instance.IsWithinSpeechArea(this);
            m_checkAreaTimer = 0f;
        }

        m_checkAreaTimer += Time.deltaTime;
    }

    void FixedUpdate() {
        // Only settlers landed by Mars.LandPeople move, and they stop once m_timer reaches 1.
        // Settlers placed when Mars starts never hop.
        if(!m_justLanded || m_timer >= 1f)
            return;

        //hence the deltatimes, were on fixedtimestep
        if(m_timer < 0.03f)
            m_speed = m_multipliedSpeed;
        else
            m_speed = m_origSpeed;

        // Inside FixedUpdate, Time.deltaTime is the fixed timestep. The boosted speed lasts the
        // first 3 percent of the hop, 0.12 seconds when m_moveTime is 4. With dir (0.5, 0, -1),
        // speed 7.2 and a step of 0.02, the move is (0.072, 0, -0.144).
        transform.position += m_dir * m_speed * Time.deltaTime;
        Vector3 pos = transform.position;
        // Lifting 5 units before casting down lets the ray find ground that rose under the new
        // position, as long as it lies within 150 units below.
        pos.y += 5f;
        transform.position = pos;

        RaycastHit hit;
        // The mask limits the ray to colliders on the layer named "Mars"; when nothing is hit, the
        // settler keeps the lifted position for this step.
        if(Physics.Raycast(transform.position, Vector3.down, out hit, 150f, 1 << LayerMask.NameToLayer("Mars"))) {
            pos = hit.point;
            // Stands 0.5 above the hit point, unlike SetOnSurface, which places it exactly on it.
            pos.y += 0.5f;
            transform.position = pos;

            if(!m_rotated) {
                // Only the first hit of a hop sets the rotation; later steps keep it even on
                // slopes.
                transform.rotation = Quaternion.FromToRotation(transform.up, hit.normal);
                m_rotated = true;
            }
        }

        // With m_moveTime 4 and a step of 0.02, each call adds 0.005, so the hop ends after 200
        // fixed steps.
        m_timer += Time.deltaTime / m_moveTime;
    }

    public void SetOnSurface(bool justLanded = false) {
        // Defaults to false, so the settlers Mars places in Start stay still; LandPeople passes
        // true.
        m_justLanded = justLanded;

        RaycastHit hit;
        // This ray hits every layer and goes at most 150 units. A settler with nothing below it in
        // that range is turned off instead of floating, and Mars leaves it out of PeopleOnMars.
        if(Physics.Raycast(transform.position, Vector3.down, out hit, 150f)) {
            // The settler sits exactly on the hit point with its up axis turned toward the surface
            // normal.
            transform.position = hit.point;
            transform.rotation = Quaternion.FromToRotation(transform.up, hit.normal);
        } else {
            gameObject.SetActive(false);
        }
    }
}
