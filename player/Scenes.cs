/*
 * Builds the scenes that Unity would load from its scene files, with the names, tags and child
 * order that the scripts look up, and the values the Inspector would set.
 */
using System.Linq;
using System.Reflection;
using DanielLochner.Assets.SimpleScrollSnap;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Each builder runs at the start of the Engine.Step after LoadScene names it; Launch holds a
    /// single object that carries Decider.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["Launch"] = () => Add<Decider>(O("Decider"));
        Engine.Scenes["Sign Up"] = SignUp;
        Engine.Scenes["Home new"] = Home;
        Engine.Scenes["Scroll Snap Examples"] = ScrollSnap;
    }

    /// <summary>
    /// The GameObject constructor appends to Engine.Objects, so the order of these calls is the
    /// order in which Find, FindObjectOfType and the player's NAME#2 search.
    /// </summary>
    static GameObject O(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.transform.localPosition = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Going through AddComponent lets Engine.Fill give the script's null public or
    /// [SerializeField] strings, arrays and lists empty values.
    /// </summary>
    static T Add<T>(GameObject o) where T : Component, new() => o.AddComponent<T>();
    static TextMeshProUGUI Text(string name, GameObject parent) => Add<TextMeshProUGUI>(O(name, parent));
    /// <summary>
    /// This reaches private fields too; a name the type lacks makes GetField return null, and
    /// SetValue then throws.
    /// </summary>
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);

    static void SignUp()
    {
        var root = O("Sign Up");
        var signUp = Add<SignUpScript>(root);
        var creater = Add<UserCreater>(root);
        var content = O("Content", root);
        // Pages 1 to 3 all start at x 1620; with Left at -540 and Centre at 540 below, the three x
        // positions are 1080 apart.
        var pages = Enumerable.Range(1, 3).Select(i => O("Page " + i, content, true, 1620, 960)).ToArray();
        creater.Username = Text("Username", pages[0]);
        creater.CoporateID = Text("Corporate ID", pages[1]);
        creater.CoOp = Text("Department", pages[2]);
        signUp.Content = pages.Select(p => p.transform).ToArray();
        signUp.Centre = O("Centre", root, true, 540, 960).transform;
        signUp.Left = O("Left", root, true, -540, 960).transform;
        signUp.userCreater = creater;
        signUp.ContinueButton = Add<Button>(O("Continue", root));
        // It starts inactive, so its SpinnerRotator gets no Awake, Start or Update until the
        // object is activated.
        signUp.LoadingObject = O("Loading", root, false);
        Add<SpinnerRotator>(signUp.LoadingObject);
    }

    static void Home()
    {
        // These templates sit under an inactive root, so their scripts never run and Find skips
        // them; a clone keeps the template's own active flag, which makes it active under an
        // active parent.
        var prefabs = O("Prefabs", null, false);
        var recivedLead = LeadPrefab<LeadOptionScript2>("Recevied Lead", prefabs);
        var submittedLead = LeadPrefab<LeadOptionScript>("Submitted Lead", prefabs);
        var user = O("User", prefabs);
        Add<addTo>(user).thisID = Text("ID", user);

        var canvas = O("Canvas");
        var see = Add<SeeAndEditLead>(canvas);
        Add<CSVCreater>(canvas).SeeAndEditLead = see;
        Add<InterNetCheck>(canvas).InternetObject = O("No Internet", canvas, false);
        // This object is active from the start, and it later also becomes creater.Loading, so both
        // scripts share it.
        see.Loading = O("Loading", canvas);
        Add<SpinnerRotator>(see.Loading);
        var panels = O("Panels", canvas);
        var animation = Add<AnimationController>(panels);
        animation.Centre = O("Centre", canvas, true, 540, 960).transform;
        animation.Back = O("Back", canvas, true, -540, 960).transform;
        animation.DownBack = O("DownBack", canvas, true, 540, -960).transform;

        // This layer starts at Centre's (540, 960); Submitted, Account and Analytics start at
        // (1620, 960), and Add Content starts at (540, -960), DownBack's position.
        var recivedLayer = O("Recevied Content Layer", panels, true, 540, 960);
        Add<Animator>(recivedLayer);
        see.RecivedContentAdder = Add<ContentAdder>(O("Recived Content", recivedLayer));
        see.RecivedContentAdder.ContentSet = recivedLead;
        see.FilteredContent = O("Filtered Content", recivedLayer, false);
        // It sits under the inactive Filtered Content, so this second ContentAdder stays idle
        // until that object is shown; it uses the same template.
        Add<ContentAdder>(O("Filtered Recived Content", see.FilteredContent)).ContentSet = recivedLead;
        see.FilterBox = O("Filter Box", recivedLayer, false);
        Text("Filter Text", see.FilterBox);
        see.FilterImage = Add<Image>(O("Filter Image", recivedLayer, false));
        PopUp("Recived Pop Up", recivedLayer, 1, 3, 4, 6, 7, 9, 11, 13, 15);
        var statusButtons = O("Status Buttons", recivedLayer);
        var changer = Add<LeadStatusChanger>(statusButtons);
        // A single AnimChanger serves both SeeAndEditLead and LeadStatusChanger.
        see.animChanger = changer.animChanger = Add<AnimChanger>(statusButtons);
        changer.seeAndEditLead = see;
        changer.Edit = O("Edit", statusButtons, false);
        changer.UnClosed = O("UnClosed", statusButtons, false);
        changer.Closed = O("Closed", statusButtons, false);

        var submittedLayer = O("Submitted Content Layer", panels, true, 1620, 960);
        Add<Animator>(submittedLayer);
        see.SubmittedContentAdder = Add<ContentAdder>(O("Submitted Content", submittedLayer));
        see.SubmittedContentAdder.ContentSet = submittedLead;
        PopUp("Submitted Pop Up", submittedLayer, 1, 3, 4, 7, 9, 11, 13, 15);

        var account = O("Account", panels, true, 1620, 960);
        var id = Text("ID", account);
        Add<IDSetter>(id.gameObject).IdText = id;
        var analytics = O("Analytics", panels, true, 1620, 960);
        var numbers = Add<AnalyticsScript>(analytics);
        numbers.SeeAndEditLead = see;
        numbers.TotalLeads = Text("Total Leads", analytics);
        numbers.RecivedLeads = Text("Recived Leads", analytics);
        numbers.SubmittedLeads = Text("Submitted Leads", analytics);
        numbers.UserName = Text("User Name", analytics);
        numbers.Department = Text("Department", analytics);
        numbers.CoporateID = Text("Coporate ID", analytics);

        var addContent = O("Add Content", panels, true, 540, -960);
        var creater = Add<LeadCreater>(addContent);
        var getTest = Add<GetTest>(addContent);
        var to = O("To", addContent);
        Add<Image>(O("To Image", to));
        creater.ReciverAddress = Text("To ID", to);
        creater.CustomerName = Text("Customer Name", addContent);
        creater.ProjectName = Text("Project Name", addContent);
        creater.ProjectValue = Text("Project Value", addContent);
        creater.SegmentDetails = Text("Segment Details", addContent);
        var details = O("Project Details", addContent);
        var input = Add<TMP_InputField>(details);
        input.characterLimit = 200;
        // It is made before Limit Text so that it is child 0, the child the TMP_InputField setter
        // copies its value into, cut to 200 characters.
        creater.ProjectDetails = Text("Project Details Text", details);
        var limit = Add<CharLimitChecker>(details);
        limit.MainText = input;
        limit.LimitText = Text("Limit Text", details);
        creater.getTest = getTest;
        creater.Loading = see.Loading;
        creater.animationController = animation;
        getTest.ScrollerObject = O("File Pagination Add", addContent, false);
        getTest.ContentShower = Add<ContentShower>(O("Users", getTest.ScrollerObject));
        getTest.ContentShower.ContentSet = user;
        // One Loading object serves both GetTest and its ContentShower; it is active itself but
        // sits under the inactive File Pagination Add, so Find skips it until that object is
        // shown.
        getTest.Loading = getTest.ContentShower.Loading = O("Loading", getTest.ScrollerObject);

        animation.Recived = recivedLayer.transform;
        animation.Submitted = submittedLayer.transform;
        animation.Account = account.transform;
        animation.Analytics = analytics.transform;
        animation.AddContent = addContent.transform;

        var permission = O("Permission");
        Add<MicrophoneTest>(permission);
        var permissionText = O("Permission Text", permission);
        // The same object holds both the script and the legacy Text component that is handed to
        // it.
        Add<RequestPermissionScript>(permissionText).PermissionText = Add<Text>(permissionText);
    }

    /// <summary>
    /// The received and submitted templates differ only in the script type on Open; Segment's
    /// CharacterLimit gets a Limit of 20.
    /// </summary>
    static GameObject LeadPrefab<TOption>(string name, GameObject parent) where TOption : Component, new()
    {
        var lead = O(name, parent);
        Text("Customer", lead);
        Add<CharacterLimit>(Text("Segment", lead).gameObject).Limit = 20;
        Text("Status", lead);
        var open = O("Open", lead);
        Add<TOption>(open);
        Add<AnimChanger>(open);
        return lead;
    }

    static void PopUp(string name, GameObject parent, params int[] texts)
    {
        var popUp = O(name, parent);
        // It is tagged with its own name, so FindGameObjectWithTag with that name reaches it while
        // it is active.
        popUp.tag = name;
        for (int i = 0; i < 16; i++)
        {
            var line = O("Line " + i, popUp);
            if (texts.Contains(i)) Add<TextMeshProUGUI>(line);
        }
    }

    static void ScrollSnap()
    {
        var machine = O("Slot Machine");
        // Three SimpleScrollSnap objects, Slot 1 to 3, go into the field named slots.
        Set(Add<SlotMachine>(machine), "slots", Enumerable.Range(1, 3).Select(i => Add<SimpleScrollSnap>(O("Slot " + i, machine))).ToArray());
        var information = O("Information");
        Add<Animator>(information);
        Add<ExpandInformation>(information);
        // This builds Toggle On (isOn true) and Toggle Off, each with a Text child that holds a
        // legacy Text and a FileSelected.
        foreach (var on in new[] { true, false })
        {
            var toggle = O(on ? "Toggle On" : "Toggle Off");
            Add<Toggle>(toggle).isOn = on;
            var text = O("Text", toggle);
            Add<Text>(text);
            Add<FileSelected>(text);
        }
        Set(Add<Rotator>(O("Cube")), "rotationSpeed", 90f);
    }
}
