/*
 * Each test drives the player's commands as a user would, against the database stand-in started
 * here on a free port, and checks what the screen, the database and the written files show.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AppTests : IDisposable
{
    const string Alice = "alicedotsmith@corpdotexample", Bob = "bobdotjones@corpdotexample";
    /// <summary>
    /// A new temporary directory for each test. Play gives each user a subdirectory of it, so Alice
    /// and Bob keep separate saved state, and a later Launch can find an earlier sign-up.
    /// </summary>
    readonly string home = Directory.CreateTempSubdirectory().FullName;
    WebApplication db = LeadsDatabase.Start("http://127.0.0.1:0");

    public AppTests() => Environment.SetEnvironmentVariable("WEB_BASE_URL", db.Urls.First());

    /// <summary>
    /// Stops whichever server db holds at the end, which is the restarted one after InternetCheck.
    /// </summary>
    public void Dispose() => db.StopAsync().Wait();

    /* Starts the player as USER (their own PERSISTENT_DATA_PATH) on SCENE, or goes on where it is when SCENE is null. */
    string Play(string user, string scene, params string[] commands)
    {
        // Points the player at this user's own data directory before anything starts, so switching
        // between "alice" and "bob" switches saved state.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(home, user));
        var screen = new StringWriter();
        var stdout = Console.Out;
        // Everything the player prints, including the output of "show" commands, goes into screen
        // while the commands run. The finally block restores the real console even if a command
        // throws.
        Console.SetOut(screen);
        try
        {
            // A null scene keeps the player where the previous Play left it. This lets a test
            // continue in the same session without relaunching.
            if (scene != null) Player.Start(scene);
            foreach (var command in commands) Player.Command(command);
        }
        finally { Console.SetOut(stdout); }
        // Returns all the text printed during this call, which Line and the assertions then
        // search.
        return screen.ToString();
    }

    /* The last line that the screen printed for the object NAME. */
    static string Line(string screen, string name) =>
        screen.Split('\n').Select(l => l.Trim()).LastOrDefault(l => l == name || l.StartsWith(name + " "));

    /* The rotation about AXIS that the screen printed on LINE. */
    static float Turn(string line, int axis) => line.Contains("rot") ? float.Parse(line.Split("rot (")[1].Trim().TrimEnd(')').Split(", ")[axis]) : 0;

    /// <summary>
    /// Walks LeadsDatabase.Tree one path segment at a time. For example, "Users/X/OpCo" becomes
    /// Tree["Users"]["X"]["OpCo"]. The ?. makes a missing key give null, which is how Db("Leads")
    /// tests that no lead was stored.
    /// </summary>
    static JsonNode Db(string path) => path.Split('/').Aggregate((JsonNode)LeadsDatabase.Tree, (node, key) => node?[key]);

    /// <summary>
    /// Fills in the three sign-up fields, clicking the Incrementer after each one, then runs any
    /// extra commands in the same session. It returns the whole screen output.
    /// </summary>
    string SignUp(string user, string name, string id, string department, params string[] then) => Play(user, "Launch",
        new[] { $"type Username \"{name}\"", "click \"Sign Up\" Incrementer", $"type \"Corporate ID\" {id}", "click \"Sign Up\" Incrementer",
            $"type Department {department}", "click \"Sign Up\" Incrementer" }.Concat(then).ToArray());

    /* Alice and Bob sign up, and Bob sends Alice two leads: Acme Ltd, picked with SaveTo, then SECOND (Globex) with ChangeReciver. */
    string TwoLeads(string second = "Globex")
    {
        // Alice must exist first so that she appears in Bob's user list when he picks a receiver.
        SignUp("alice", "Alice Smith", "alice.smith@corp.example", "Sales");
        // AnimationChanger 9 opens Add Content: Panels_SlideToTheirPlaces maps 9 to names[(9-1)/2]
        // = names[4]. "User(Clone)#2" selects Alice, as the picker test shows. ChangeReciver 1
        // keeps Alice as receiver, where 2 gives Bob. StatusChecker submits each filled form.
        return SignUp("bob", "Bob Jones", "bob.jones@corp.example", "Engineering", "click Panels AnimationChanger 9",
            "click \"Add Content\" GetList", "click \"User(Clone)#2\" SaveTo", "type \"Customer Name\" \"Acme Ltd\"",
            "type \"Project Name\" Roof", "type \"Project Details\" \"New roof, gutters\"", "type \"Project Value\" 12000",
            "type \"Segment Details\" \"Construction and facilities\"", "click \"Add Content\" StatusChecker",
            "click \"Add Content\" ChangeReciver 1", $"type \"Customer Name\" \"{second}\"", "type \"Segment Details\" Energy",
            "click \"Add Content\" StatusChecker", "show \"Add Content\"");
    }

    [Fact]
    public void Launch_OpensSignUpFirstAndHomeOnceSignedUp()
    {
        // On a first run with no saved state, the sign-up screen shows with its Continue button
        // and without the home Canvas.
        var first = Play("alice", "Launch", "show");
        Assert.Contains("Continue interactable=True", first);
        Assert.DoesNotContain("Canvas", first);
        SignUp("alice", "Alice Smith", "alice.smith@corp.example", "Sales");
        // A second Launch with the same data directory skips sign-up and shows the stored ID.
        var again = Play("alice", "Launch", "show");
        Assert.DoesNotContain("Continue", again);
        Assert.Equal("ID \"alice.smith@corp.example\"", Line(again, "ID"));
    }

    [Fact]
    public void SignUp_StoresTheUserAppendsTheListAndOpensHome()
    {
        var screen = SignUp("alice", "Alice Smith", "alice.smith@corp.example", "Sales", "show Analytics");
        Assert.Equal("Sales", (string)Db($"Users/{Alice}/OpCo"));
        Assert.Equal(0, (int)Db($"Users/{Alice}/NoOfLRecived"));
        // The list starts with a comma because each key is added after one. One user gives "," +
        // Alice.
        Assert.Equal("," + Alice, (string)Db("UserList/List"));
        Assert.Equal("User Name \"Alice Smith\"", Line(screen, "User Name"));
        // The label is written exactly as the screen prints it.
        Assert.Equal("Coporate ID \"alice.smith@corp.example\"", Line(screen, "Coporate ID"));
    }

    [Fact]
    public void HomeLists_ShowEveryLeadAndCutLongSegments()
    {
        TwoLeads();
        var bob = Play("bob", "Launch", "show Canvas");
        // Asserts that no Loading spinner is left visible once both lists have loaded.
        Assert.DoesNotContain("  Loading", bob);
        Assert.Equal(2, bob.Split('\n').Count(l => l.Trim() == "Status \"Open\""));
        var alice = Play("alice", "Launch", "show \"Recived Content\"");
        Assert.Contains("Customer \"Acme Ltd\"", alice);
        // "Construction and facilities" has 27 characters and is shown as its first 20 plus "...".
        // "Energy" is short, so it appears whole.
        Assert.Contains("Segment \"Construction and fac...\"", alice);
        Assert.Contains("Segment \"Energy\"", alice);
    }

    [Fact]
    public void Analytics_CountsTheLeads()
    {
        TwoLeads();
        var screen = Play("bob", "Launch", "show Analytics");
        // Bob submitted both leads, so the submitted and total counts both read 2.
        Assert.Equal("Submitted Leads \"2\"", Line(screen, "Submitted Leads"));
        Assert.Equal("Total Leads \"2\"", Line(screen, "Total Leads"));
        Assert.Equal("Department \"Engineering\"", Line(screen, "Department"));
    }

    [Fact]
    public void Picker_ListsTheUsersAndPutsTheChosenOneInTo()
    {
        SignUp("alice", "Alice Smith", "alice.smith@corp.example", "Sales");
        var screen = SignUp("bob", "Bob Jones", "bob.jones@corp.example", "Engineering", "click \"Add Content\" GetList",
            "show \"File Pagination Add\"", "click \"User(Clone)#2\" SaveTo", "show \"Add Content\"", "click \"Add Content\" ChangeReciver 2", "show To");
        // Both users appear in the picker list, Bob included.
        Assert.Contains("ID \"alice.smith@corp.example\"", screen);
        Assert.Contains("ID \"bob.jones@corp.example\"", screen);
        // The text from the last "Add Content" printout onward, covering the state after SaveTo.
        // Here the picker panel must be closed and To must hold Alice.
        var afterSave = screen.Substring(screen.LastIndexOf("Add Content"));
        Assert.Contains("To ID \"alice.smith@corp.example\"", afterSave);
        Assert.DoesNotContain("File Pagination Add", afterSave);
        // The last To ID line comes after ChangeReciver 2, which picks Bob.
        Assert.Equal("To ID \"bob.jones@corp.example\"", Line(screen, "To ID"));
    }

    [Fact]
    public void CreateLead_StoresItUnderBothUsersAndClearsTheForm()
    {
        var screen = TwoLeads();
        // Lead keys count up from 1, with the suffix SubmittedLead under the sender and
        // RecievedLead under the receiver.
        Assert.Equal("Open", (string)Db($"Leads/{Bob}/1SubmittedLead/CurrentStatus"));
        Assert.Equal("Acme Ltd", (string)Db($"Leads/{Alice}/1RecievedLead/CustomerName"));
        Assert.Equal("Globex", (string)Db($"Leads/{Alice}/2RecievedLead/CustomerName"));
        Assert.NotEqual("", (string)Db($"Leads/{Alice}/2RecievedLead/OpenTimeStamp"));
        Assert.Equal(2, (int)Db($"Users/{Bob}/NoOfLSubmitted"));
        Assert.Equal(2, (int)Db($"Users/{Alice}/NoOfLRecived"));
        // After a submit, the form is empty and the Add Content panel has moved to (540, -960, 0),
        // the same place AnimationChanger 10 sends it.
        Assert.Equal("Add Content at (540, -960, 0)", Line(screen, "Add Content"));
        Assert.Equal("Customer Name \"\"", Line(screen, "Customer Name"));
    }

    [Fact]
    public void CreateLead_WithToEmpty_TurnsToRedAndStoresNothing()
    {
        var screen = SignUp("bob", "Bob Jones", "bob.jones@corp.example", "Engineering",
            "type \"Customer Name\" Acme", "click \"Add Content\" StatusChecker", "show To");
        // With no receiver, submitting colours the To field red instead of writing anything.
        Assert.Equal("To Image #FF0000", Line(screen, "To Image"));
        Assert.Null(Db("Leads"));
        Assert.Equal(0, (int)Db($"Users/{Bob}/NoOfLSubmitted"));
    }

    [Fact]
    public void DatabaseDown_NoLoadingStaysOnAndContinueComesBack()
    {
        SignUp("bob", "Bob Jones", "bob.jones@corp.example", "Engineering");
        // The database is stopped after Bob's sign-up, so Alice's sign-up, Bob's home load and
        // Bob's submit all hit failed requests.
        db.StopAsync().Wait();
        var screen = SignUp("alice", "Alice Smith", "alice.smith@corp.example", "Sales", "show") + Play("bob", "Launch", "show Canvas",
            "click \"Add Content\" GetList", "type \"To ID\" alice.smith@corp.example", "click \"Add Content\" StatusChecker", "show");
        Assert.Contains("Continue interactable=True", screen);
        // Checks that no failed request leaves a Loading object shown and that Continue is
        // clickable again.
        Assert.DoesNotContain(screen.Split('\n'), l => l.Trim().StartsWith("Loading"));
    }

    [Fact]
    public void SubmittedLead_ShowFillsThePopUp()
    {
        TwoLeads();
        var screen = Play("bob", "Launch", "click Open#2 Show", "show \"Submitted Pop Up\"");
        Assert.Equal("Line 3 \"Globex\"", Line(screen, "Line 3"));
        Assert.Equal("Line 4 \"Open\"", Line(screen, "Line 4"));
        Assert.Equal($"Line 11 \"{Alice}\"", Line(screen, "Line 11"));
    }

    [Fact]
    public void ReceivedLead_ShowFillsThePopUpWithItsStampAndEdit()
    {
        TwoLeads();
        // The test expects the screen to show a stored stamp with "-" turned into "." and three
        // spaces turned into " | ". For example, "a-b   c" is shown as "a.b | c".
        var stamp = ((string)Db($"Leads/{Alice}/1RecievedLead/OpenTimeStamp")).Replace("-", ".").Replace("   ", " | ");
        var screen = Play("alice", "Launch", "click Open Show", "show \"Recevied Content Layer\"");
        Assert.Equal("Line 3 \"Acme Ltd\"", Line(screen, "Line 3"));
        Assert.Equal("Line 6 \"Open TimeStamp\"", Line(screen, "Line 6"));
        Assert.Equal($"Line 7 \"{stamp}\"", Line(screen, "Line 7"));
        Assert.Equal("Edit", Line(screen, "Edit"));
    }

    [Fact]
    public void StatusChange_StoresItInBothCopiesAndReloads()
    {
        TwoLeads("Acme Ltd");
        var screen = Play("alice", "Launch", "click Open Show", "click \"Status Buttons\" Validated", "show \"Status Buttons\"",
            "click Open#2 Show", "click \"Status Buttons\" ClosedFunction", "click Open#2 Show", "show \"Recevied Content Layer\"");
        // A status change has to reach both the sender's and the receiver's copy and set the
        // matching <Status>TimeStamp field.
        foreach (var (copy, status) in new[] { ($"{Alice}/1RecievedLead", "Validated"), ($"{Bob}/1SubmittedLead", "Validated"),
            ($"{Alice}/2RecievedLead", "Closed"), ($"{Bob}/2SubmittedLead", "Closed") })
        {
            Assert.Equal(status, (string)Db($"Leads/{copy}/CurrentStatus"));
            Assert.NotEqual("", (string)Db($"Leads/{copy}/{status}TimeStamp"));
        }
        // A validated lead shows UnClosed as the first child of Status Buttons.
        Assert.Contains("Status Buttons\n  UnClosed", screen.Replace("\r", ""));
        Assert.Contains("Status \"Validated\"", screen);
        Assert.Equal("Line 4 \"Closed\"", Line(screen, "Line 4"));
        Assert.Equal("Line 6 \"Closed TimeStamp\"", Line(screen, "Line 6"));
        // A closed lead shows Closed in place of Edit.
        Assert.Equal("Closed", Line(screen, "Closed"));
        Assert.Null(Line(screen, "Edit"));
    }

    [Fact]
    public void ReceivedLead_EachStatusShowsItsStampAndButtons()
    {
        TwoLeads();
        var screen = Play("alice", "Launch", "click Open Show", "click \"Status Buttons\" Rejected", "show \"Status Buttons\"",
            "click Open#2 Show", "click \"Status Buttons\" Validated", "click Open Show", "show \"Recevied Content Layer\"");
        // After Rejected, Status Buttons prints with no children, and no UnClosed appears before
        // the layer is shown.
        Assert.Equal("Status Buttons", Line(screen, "Status Buttons"));
        Assert.Null(Line(screen.Substring(0, screen.IndexOf("Recevied Content Layer")), "UnClosed"));
        var stamp = ((string)Db($"Leads/{Alice}/1RecievedLead/RejectedTimeStamp")).Replace("-", ".").Replace("   ", " | ");
        Assert.Equal("Line 6 \"Rejected TimeStamp\"", Line(screen, "Line 6"));
        Assert.Equal($"Line 7 \"{stamp}\"", Line(screen, "Line 7"));
        // Continues the same session, reopening the first lead after the second one was validated.
        screen = Play("alice", null, "click Open Show", "show \"Recevied Content Layer\"");
        Assert.Equal("Line 6 \"Validated TimeStamp\"", Line(screen, "Line 6"));
        Assert.Equal("UnClosed", Line(screen, "UnClosed"));
    }

    [Fact]
    public void Filter_ListsOnlyThatStatusInItsColour()
    {
        TwoLeads();
        // Validates Acme Ltd only, leaving Globex Open, so each filter below matches at most one
        // lead.
        Play("alice", "Launch", "click Open Show", "click \"Status Buttons\" Validated");
        foreach (var (status, colour, customer) in new[] { ("Validated", "#53D769", "Acme Ltd"), ("Open", "#D1CE6D", "Globex"),
            ("Rejected", "#D94141", null), ("Closed", "#007AFF", null) })
        {
            var screen = Play("alice", null, $"click Canvas ShowFilteredRecived {status}", "show \"Recevied Content Layer\"");
            // Only the text between Filtered Content and Filter Box is searched, so the unfiltered
            // list does not count.
            var filtered = screen.Substring(screen.IndexOf("Filtered Content"), screen.IndexOf("Filter Box") - screen.IndexOf("Filtered Content"));
            // Rejected and Closed match nothing, so their filtered list has no Customer lines.
            Assert.Equal(customer == null ? 0 : 1, filtered.Split('\n').Count(l => l.Contains("Customer ")));
            if (customer != null) Assert.Contains($"Customer \"{customer}\"", filtered);
            Assert.Equal($"Filter Text \"Filter : {status}\"", Line(screen, "Filter Text"));
            Assert.Equal("Filter Image " + colour, Line(screen, "Filter Image"));
        }
        // Hiding the filter removes the filtered list from the screen.
        Assert.DoesNotContain("Filtered Content", Play("alice", null, "click Canvas HideFilterRecived", "show"));
    }

    [Fact]
    public void Csv_WritesBothFilesAndOpensThem()
    {
        TwoLeads();
        var alice = Play("alice", "Launch", "click Canvas RecivedInputData");
        // The CSV is written into the user's data directory, and the screen logs an "open" of the
        // same path.
        var file = Path.Combine(home, "alice", "RecivedFile.csv");
        Assert.Contains("open " + file, alice);
        var lines = File.ReadAllLines(file);
        // Header plus one row for each of the two received leads.
        Assert.Equal(3, lines.Length);
        Assert.StartsWith("Sr.No,Customer Name,Department,Project Name,Sender CoporateID", lines[0]);
        Assert.StartsWith("1,Acme Ltd,Construction and facilities,Roof,bob.jones@corp.example,alice.smith@corp.example,Open,", lines[1]);
        // The project details contain a comma, so they are written quoted as the last column.
        Assert.EndsWith(",\"New roof, gutters\"", lines[1]);
        Play("bob", "Launch", "click Canvas SubmittedInputData");
        // Row index 2 is Bob's second submitted lead, numbered 2 in the Sr.No column.
        Assert.StartsWith("2,Globex,Energy,", File.ReadAllLines(Path.Combine(home, "bob", "SubmittedFile.csv"))[2]);
    }

    [Fact]
    public void InternetCheck_ShowsItsObjectOnlyWhileTheDatabaseIsDown()
    {
        // The address is kept so that the restart reuses it, because WEB_BASE_URL still points
        // there.
        var url = db.Urls.First();
        Assert.DoesNotContain("No Internet", Play("alice", "Home new", "show Canvas"));
        db.StopAsync().Wait();
        // Frames are run so that the check has time to notice the database is down.
        Assert.Contains("No Internet", Play("alice", null, "frames 300", "show Canvas"));
        // The field is reassigned so that Dispose stops the new server.
        db = LeadsDatabase.Start(url);
        Assert.DoesNotContain("No Internet", Play("alice", null, "frames 300", "show Canvas"));
    }

    [Fact]
    public void Permission_AsksWithTheDialogUntilAllowed()
    {
        var screen = Play("alice", "Home new", "show Permission");
        // Until access is allowed, the text shows "Asking..." with a count, and exactly one GUI
        // button asks for access.
        Assert.Matches("Permission Text \"Asking\\.\\.\\. \\d+\"", Line(screen, "Permission Text"));
        Assert.Single(screen.Split('\n'), l => l.Trim() == "GUI [Allow storage access]");
        // Pressing the GUI button, then granting access, switches the text to black "Has
        // Permission" and removes the button.
        screen = Play("alice", null, "press \"Allow storage access\"", "allow", "show Permission");
        Assert.Equal("Permission Text \"Has Permission\" #000000", Line(screen, "Permission Text"));
        Assert.DoesNotContain("GUI", screen);
    }

    [Fact]
    public void Panels_SlideToTheirPlaces()
    {
        var names = new[] { "Recevied Content Layer", "Submitted Content Layer", "Account", "Analytics", "Add Content" };
        for (int anim = 1; anim <= 10; anim++)
        {
            var screen = Play("alice", anim == 1 ? "Home new" : null, $"click Panels AnimationChanger {anim}", "show Panels");
            // Odd numbers bring a panel to (540, 960, 0). Even numbers move it to (-540, 960, 0),
            // except 10, which sends Add Content to (540, -960, 0).
            var place = anim % 2 == 1 ? "(540, 960, 0)" : anim == 10 ? "(540, -960, 0)" : "(-540, 960, 0)";
            // Each panel covers two numbers. For example, anim 3 and 4 both give names[1],
            // Submitted Content Layer. Any " Selection" suffix is cut off before comparing.
            Assert.Equal($"{names[(anim - 1) / 2]} at {place}", Line(screen, names[(anim - 1) / 2]).Split(" Selection")[0]);
        }
        var layer = Play("alice", null, "click \"Status Buttons\" RecivedButtonAnim 2", "show \"Recevied Content Layer\"");
        // RecivedButtonAnim 2 sets the received layer's Selection to 2.
        Assert.EndsWith("Selection=2", Line(layer, "Recevied Content Layer"));
    }

    [Fact]
    public void TextLimitAndSpinner()
    {
        var screen = Play("alice", "Home new", "type \"Project Details\" " + new string('x', 210), "show \"Project Details\"",
            "type \"Project Details\" abc", "show \"Project Details\"", "show Loading", "show Loading");
        Assert.Contains("Limit Text \"0\"", screen);
        // "abc" leaves 197, so the count is 200 minus the text length. The 210-character text
        // showed 0.
        Assert.Equal("Limit Text \"197\"", Line(screen, "Limit Text"));
        // Only top-level Loading lines are used, and Turn(…, 2) reads the z rotation.
        var turns = screen.Split('\n').Where(l => l.StartsWith("Loading")).Select(l => Turn(l, 2)).ToArray();
        // The test expects two back-to-back shows to differ by 5 × 120 mod 360 = 240 degrees,
        // measured forward through the wrap.
        Assert.Equal(5 * 120 % 360, (turns[1] - turns[0] + 360) % 360);
    }

    [Fact]
    public void ScrollSnapExamples_SpinExpandColourAndRotate()
    {
        var screen = Play("alice", "Scroll Snap Examples", "click \"Slot Machine\" OnSpin", "click Information Expand", "show",
            "click Information Expand", "show Information", "show Cube", "frames 60", "show Cube");
        foreach (var slot in new[] { "Slot 1", "Slot 2", "Slot 3" })
            Assert.InRange(float.Parse(Line(screen, slot).Split(", ")[1].TrimEnd(')')), 2500, 9999);
        Assert.Contains("Information expanded=True", screen);
        Assert.Equal("Information expanded=False", Line(screen, "Information"));
        // The toggle that is on has white text and the one that is off has black text.
        Assert.Contains("Toggle On isOn=True\n  Text \"\" #FFFFFF", screen.Replace("\r", ""));
        Assert.Contains("Toggle Off isOn=False\n  Text \"\" #000000", screen.Replace("\r", ""));
        var cube = screen.Split('\n').Where(l => l.StartsWith("Cube")).Select(l => Turn(l, 1)).ToArray();
        // cube[0] comes from the first full "show", so cube[1] and cube[2] bracket the 60 frames.
        // The y rotation must advance by 90 degrees, to two decimal places.
        Assert.Equal(90, (cube[2] - cube[1] + 360) % 360, 2);
    }
}
