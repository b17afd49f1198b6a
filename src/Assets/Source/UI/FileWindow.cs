/*
 * Runs the save/load window over six slots: five manual files, game1 to game5, and the autosave
 * file, auto. Button events pick a slot or ask to save or load, which raises a confirm dialog.
 * Confirm carries out the pending request through Storage and clears both requests. Update shows
 * or hides the window from the static IsOpen flag and redraws the pressed slot. Open refreshes
 * each slot's date and the selected slot's screenshot. Slots are numbered from 1 in events and
 * from 0 inside, where index 5 means auto.
 */
using UnityEngine;
using System;

public class FileWindow : MonoBehaviour, IHandleEvents {
    private int filenumber = 1;
    public static bool IsOpen;
    public SpriteRenderer[] fileButtons;
    public Sprite[] fileSprites;
    public Sprite[] filePushedSprites;
    public SpriteRenderer screenshot;
    private GameObject load;
    private GameObject confirmWindow;
    private SpriteRenderer confirmSaveIcon, confirmLoadIcon;
    private bool isSaving, isLoading;
    private static Timestamp[] timestamps;
    private GameObject saveButton;
    public static bool LoadingAutosave;

    private static FileWindow inst = null;

    public void Awake() {
        inst = this;

        screenshot = GameObject.Find ("Screenshot").GetComponent<SpriteRenderer> ();
        load = gameObject.transform.FindChild("Load").gameObject;
        confirmWindow = GameObject.Find ("Confirm Window");
        confirmSaveIcon = confirmWindow.transform.FindChild("Save Icon").GetComponent<SpriteRenderer>();
        confirmLoadIcon = confirmWindow.transform.FindChild("Load Icon").GetComponent<SpriteRenderer>();
        confirmWindow.SetActive (false);
        // Selects the autosave slot, index 5, at start.
        SetFile(6);
        // This order must match the order of the files in ReadDates, because both are indexed by
        // the same slot number.
        timestamps = new Timestamp[] {
            GameObject.Find("Timestamp0").GetComponent<Timestamp>(),
            GameObject.Find("Timestamp1").GetComponent<Timestamp>(),
            GameObject.Find("Timestamp2").GetComponent<Timestamp>(),
            GameObject.Find("Timestamp3").GetComponent<Timestamp>(),
            GameObject.Find("Timestamp4").GetComponent<Timestamp>(),
            GameObject.Find("Timestamp5").GetComponent<Timestamp>()
        };
        saveButton = GameObject.Find ("File Window").transform.FindChild ("Save").gameObject;
    }

    void Update() {
        transform.localPosition = new Vector3(0, IsOpen ? 0 : -1000, 100);
        for (int i = 0; i < 6; ++i) {
            fileButtons[i].sprite = filenumber == i ? filePushedSprites[i] : fileSprites[i];
        }
        confirmWindow.SetActive(isSaving || isLoading);
        confirmSaveIcon.enabled = isSaving;
        confirmLoadIcon.enabled = isLoading;
        // The Save button is hidden while the PoliceChase flag is set.
        saveButton.SetActive (!Flags.PoliceChase);
    }

    public EventResponse HandleEvent(string type, string action) {
        if (type == "Save") {
            isSaving = true;
        }
        else if (type == "Load") {
            isLoading = true;
        }
        else if (type == "Cancel") {
            isSaving = isLoading = false;
        }
        else if (type == "Confirm") {
            // Saving is checked first, and both requests are cleared after Confirm whether or not
            // one was pending.
            if (isSaving) {
                Save();
            }
            else if (isLoading) {
                Load();
            }
            isSaving = isLoading = false;
        }
        else if (type == "File1") {
            SetFile(1);
        }
        else if (type == "File2") {
            SetFile(2);
        }
        else if (type == "File3") {
            SetFile(3);
        }
        else if (type == "File4") {
            SetFile(4);
        }
        else if (type == "File5") {
            SetFile(5);
        }
        else if (type == "File6") {
            SetFile(6);
        }
        else {
            return EventResponse.Unhandled;
        }
        return EventResponse.Handled;
    }

    public static void Open() {
        InventoryWindow.Close();
        OptionsWindow.Close();
        CloseupWindow.Close();
        ReadDates();
        IsOpen = true;
        if (inst != null) {
            inst.LoadScreenshot();
        }
    }

    public static void Close() {
        IsOpen = false;
    }

    public static void CloseCheck() {
        // Closes only when the cursor is over neither the window nor anything inside it.
        if (IsOpen && inst != null && Cursor.Hover != inst.transform && !inst.transform.IsAncestorOf(Cursor.Hover))
            Close();
    }

    private static void ReadDates() {
        Atom[] atoms = new Atom[] {
            Storage.ReadAtom("game1.sav"),
            Storage.ReadAtom("game2.sav"),
            Storage.ReadAtom("game3.sav"),
            Storage.ReadAtom("game4.sav"),
            Storage.ReadAtom("game5.sav"),
            Storage.ReadAtom("auto.sav")
        };
        // Every timestamp is cleared first, so a slot with no file, or with a Date that won't
        // parse, shows nothing.
        foreach (var timestamp in timestamps)
            timestamp.Clear();
        for (int i = 0; i < 6; ++i) {
            if (atoms[i] != null) {
                DateTime date = DateTime.MinValue;
                if (DateTime.TryParse((string)atoms[i]["Date"], out date)) {
                    timestamps[i].SetDate(date);
                }
            }
        }
    }

    private static string Filename(int number) {
        // Index 0 gives "game1", 4 gives "game5", and 5 gives "auto".
        return number == 5 ? "auto" : "game" + (number + 1);
    }

    private void SetFile(int i) {
        // "File3" calls SetFile(3), which stores index 2 and so uses "game3".
        filenumber = i - 1;
        LoadScreenshot();
    }

    private void Save() {
        Storage.SaveState(Filename(filenumber));
        // After saving, the slot's new screenshot and every date are read again, so the window
        // shows the new save.
        inst.LoadScreenshot();
        ReadDates();
    }

    private void Load() {
        Storage.LoadState(Filename(filenumber));
    }

    private void LoadScreenshot() {
        screenshot.sprite = Storage.LoadScreenshot(Filename(filenumber) + ".png");
        // The Load button appears only when the selected slot has a screenshot.
        load.SetActive (screenshot.sprite != null);
    }

    public static void Autosave() {
        Storage.SaveState("auto");
    }

    public static void Continue() {
        LoadingAutosave = true;
        Storage.LoadState("auto");
    }
}
