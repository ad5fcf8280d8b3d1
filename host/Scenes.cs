/*
 * Register maps each scene's load name to a builder, and each builder creates that scene's objects
 * and components in code. A builder wires the references its scripts need by hand and calls Fill
 * last, so only fields still null after that wiring get defaults. Templates sit under an inactive
 * templates object, and each Animator clip is a function that returns a new coroutine. isIOS must
 * be set before a scene is built, because builders copy it as they run.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes that the engine's scene files would hold: the objects, their components and
/// every inspector field the scripts read. Art is a blank placeholder. Shared objects, templates,
/// names and values are set by hand; Fill gives every other unset reference field the scene's
/// component of that type, else a new child object named after the field.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This is read only while a scene is built, so a change reaches only scenes built afterwards.
    /// </summary>
    public static bool isIOS;

    public static void Register()
    {
        // The keys are the names scenes load by; "intro" is the one Program starts when none is
        // given.
        Engine.scenes["intro"] = Intro;
        Engine.scenes["loadinstart"] = StartMenu;
        Engine.scenes["loading"] = Editor;
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        // The local transform is kept, so a new object sits at its parent's origin; a null parent
        // makes it a root.
        o.transform.SetParent(parent, false);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// A 1x1 texture with its pivot at the bottom-left and 100 pixels per unit, so the sprite is
    /// 0.01 units across.
    /// </summary>
    static Sprite Blank() => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0, 0), 100);

    static Image Picture(string name, Transform parent, float alpha)
    {
        Image image = Add<Image>(name, parent);
        image.color = new Color(1, 1, 1, alpha);
        return image;
    }

    static void Intro()
    {
        Transform canvas = Obj("Canvas").transform;
        startAnimation start = Add<startAnimation>("startAnimation");
        // It is kept under an inactive templates object, so it is hidden in the scene.
        start.lineImage = Obj("lineImage", Obj("templates", null, false).transform);
        start.white = Picture("white", canvas, 0);
        start.anim = start.gameObject.AddComponent<Animator>();
        // The clip is a factory, so each call makes a fresh Fade coroutine over the same image.
        start.anim.clips["fade"] = () => Fade(start.white);
        Fill();
    }

    static IEnumerator Fade(Image white)
    {
        // Alpha rises by 1/60 a frame, about 0.017 after the first frame and 1 after the sixtieth:
        // one second at 60 frames a second.
        for (int i = 1; i <= 60; i++)
        {
            white.color = new Color(1, 1, 1, i / 60f);
            yield return null;
        }
    }

    static void StartMenu()
    {
        // The editor creates another gameStatsController; its Awake keeps the first instance and
        // destroys the later copy.
        Add<gameStatsController>("gameStatsController");
        Add<startMenuController>("startMenuController").isIOS = isIOS;
        Fill();
    }

    static void Editor()
    {
        Camera cam = Add<Camera>("Main Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        GameObject tl = Obj("posMarkerTL"), br = Obj("posMarkerBR");
        // The markers bound a box 10 units high and 17.7778 wide; 8.8889 is 5 × 16/9, the 16:9
        // shape of Host's 1920x1080 screen.
        tl.transform.position = new Vector3(-8.8889f, 5, 0);
        br.transform.position = new Vector3(8.8889f, -5, 0);
        GameObject back = Add<SpriteRenderer>("background").gameObject;
        SpriteRenderer baked = Add<SpriteRenderer>("bakedImage");
        baked.sprite = Blank();
        Add<gameStatsController>("gameStatsController");
        Transform templates = Obj("templates", null, false).transform;
        Transform canvas = Obj("Canvas").transform;

        // The panels that other Starts rely on come first; UIController starts last.
        ColourSettingsController colour = Add<ColourSettingsController>("ColourSettingsController", canvas);
        colour.settings = colour.gameObject;
        colour.tgroup = Add<ToggleGroup>("tgroup", colour.transform);
        colour.tgroup2 = Add<ToggleGroup>("tgroup2", colour.transform);
        // Each toggle sits under its group's object and joins that group: three in tgroup, and the
        // palette pair in tgroup2.
        colour.randomToggle = Toggle("random", colour.tgroup);
        colour.fixedToggle = Toggle("fixed", colour.tgroup);
        colour.paletteToggle = Toggle("palette", colour.tgroup);
        colour.paletteRandomToggle = Toggle("random2", colour.tgroup2);
        colour.paletteOrderToggle = Toggle("order2", colour.tgroup2);
        colour.colourImages = Enumerable.Range(0, 16).Select(i => Picture("colour" + i, colour.transform, 0)).ToArray();
        colour.colourWindow = Obj("colourWindow", colour.transform);
        Add<ColorPreview>("colorPreview", colour.colourWindow.transform).previewGraphic = Picture("preview", colour.colourWindow.transform, 1);
        Add<ColorPicker>("colorPicker", colour.colourWindow.transform);
        colour.palletesWindow = Obj("palletesWindow", colour.transform);
        PopulatePaletteGrid grid = Add<PopulatePaletteGrid>("paletteGrid", colour.palletesWindow.transform);
        // The palette template holds its own object and sixteen transparent swatches; the grid is
        // told to make 44 and given no sprites.
        grid.prefab = Add<PaletteController>("palette", templates);
        grid.prefab.gameObj = grid.prefab.gameObject;
        grid.prefab.colourImages = Enumerable.Range(0, 16).Select(i => Picture("colour" + i, grid.prefab.transform, 0)).ToArray();
        grid.numberToCreate = 44;
        grid.imageArray = new Sprite[0];
        sizeSettingsController size = Add<sizeSettingsController>("sizeSettingsController", canvas);
        size.settings = size.gameObject;
        Add<settingsController>("settingsController", canvas);

        Transform ui = Obj("UI", canvas).transform;
        GameObject sideMenu = Obj("sideMenu", ui);
        GameObject codeListDisplay = Obj("codeListDisplay", ui);
        listController list = Add<listController>("listController", codeListDisplay.transform);
        // DragController counts its 40-unit rows down from this y: a drop at pointer y 900 gives
        // (1000 − 900) / 40 = 2.5, cut to row 2 before clamping.
        list.transform.position = new Vector3(200, 1000, 0);
        // Every child of the list is a block, so its other fields live beside it.
        list.debugcode = Add<Text>("debugcode", codeListDisplay.transform);
        list.scrollrect = Add<ScrollRect>("scrollrect", codeListDisplay.transform);
        list.sideMenuMessage = Obj("sideMenuMessage", codeListDisplay.transform);
        list.setColourSettings = Add<setColourSettingsController>("setColourSettingsController", canvas);
        // Each template's name becomes its codeItemType, so "createShape" marks an objectShape
        // block.
        list.ItemShape = Block<objectShape>("createShape", templates);
        list.changeRotBlock = Block<changeRotation>("changeRotation", templates);
        list.changePosBlock = Block<changePosition>("changePosition", templates);
        list.changeColBlock = Block<changeColour>("changeColour", templates);
        list.changeSizeBlock = Block<changeSize>("changeSize", templates);
        list.setColBlock = Block<setColour>("setColour", templates);
        list.setRotBlock = Block<setRotation>("setRotationPoint", templates);
        list.setTransBlock = Block<setTransparency>("setTrans", templates);
        list.setPosBlock = Block<setPosition>("setPosition", templates);
        list.setFadeInBlock = Block<setFadeIn>("setFadeIn", templates);
        list.setFadeOutBlock = Block<setFadeOut>("setFadeOut", templates);
        list.repeatBlock = Block<repeatLoop>("repeat", templates);
        list.repeatEnd = Block<repeatBottomController>("repeatEnd", templates);

        GameObject settingsMsgBox = Obj("settingsMsgBox", ui);
        backgroundController background = Add<backgroundController>("backgroundController", settingsMsgBox.transform);
        background.back = back;
        background.images = new[] { Blank(), Blank(), Blank(), Blank() };
        background.generalSelector = Obj("generalSelector", background.transform);
        background.tgroup = Add<ToggleGroup>("speedGroup", background.generalSelector.transform);
        background.tilegroup = Add<ToggleGroup>("tileGroup", background.generalSelector.transform);
        background.speed1Toggle = Toggle("speed1", background.tgroup);
        background.speed2Toggle = Toggle("speed2", background.tgroup);
        background.speed3Toggle = Toggle("speed3", background.tgroup);
        // This toggle has no field, but the listeners below still reach it because they select
        // toggles by group.
        Toggle("speed4", background.tgroup);
        background.tile1Toggle = Toggle("tile1", background.tilegroup);
        background.tile2Toggle = Toggle("tile2", background.tilegroup);
        // These turn on before the listeners exist, so building the scene calls neither
        // setDrawSpeed nor setTileMethod.
        background.speed1Toggle.GetComponent<Toggle>().isOn = true;
        background.tile1Toggle.GetComponent<Toggle>().isOn = true;
        // Any change of a toggle in the group, turning off included, calls the handler.
        foreach (Toggle t in Engine.FindAll<Toggle>().Where(t => t.group == background.tgroup)) t.onValueChanged.AddListener(on => background.setDrawSpeed());
        foreach (Toggle t in Engine.FindAll<Toggle>().Where(t => t.group == background.tilegroup)) t.onValueChanged.AddListener(on => background.setTileMethod());

        displayLoop loop = Add<displayLoop>("displayLoop");
        loop.posMarkerTL = tl;
        loop.posMarkerBR = br;
        // Twenty-eight shape templates, shape1 to shape28, so index 0 holds shape1.
        loop.originalShapes = Enumerable.Range(1, 28).Select(i => Add<SpriteRenderer>("shape" + i, templates).gameObject).ToArray();
        loop.shapeObjHolder = Add<shapeHolder>("shapeHolder", templates);
        loop.shapeObjHolder.gameObjectRef = loop.shapeObjHolder.gameObject;

        planListController plans = Add<planListController>("planListController", ui);
        plans.entryTemplate = Obj("planEntry", templates);
        // The entry template carries the Text and Button that planListController.show sets on each
        // copy.
        plans.entryTemplate.AddComponent<Text>();
        plans.entryTemplate.AddComponent<Button>();
        plans.popup = Obj("popup", plans.transform);
        plans.popupName = Add<Text>("popupName", plans.popup.transform);
        GameObject saveArt = Add<saveArtController>("saveArtController", ui).gameObject;
        // The save panel is built active, then hidden, so it starts closed.
        saveArt.SetActive(false);
        filmFestivalSettings festival = Add<filmFestivalSettings>("filmFestivalSettings", ui);
        filmFestivalIntro intro = Add<filmFestivalIntro>("filmFestivalIntro", canvas);
        intro.introDisplay = Obj("introDisplay", intro.transform);
        intro.artName = Add<Text>("artName", intro.introDisplay.transform);
        // Playing "filmfestivalFadeIn" runs TitleCard for this intro.
        intro.gameObject.AddComponent<Animator>().clips["filmfestivalFadeIn"] = () => TitleCard(intro);
        Add<codeWindowController>("codeWindowController", ui).ItemGameObject = Obj("codeItem", templates);

        sideMenuShape shapeButton = Add<sideMenuShape>("sideMenuShape", sideMenu.transform);
        Add<sideMenuPosition>("sideMenuPosition", sideMenu.transform);
        Add<sideMenuPositionSet>("sideMenuPositionSet", sideMenu.transform);
        Add<sideMenuRotation>("sideMenuRotation", sideMenu.transform);
        Add<sideMenuSize>("sideMenuSize", sideMenu.transform);
        GameObject rotationPt = Add<sideMenuRotationPt>("sideMenuRotationPt", sideMenu.transform).gameObject;
        GameObject transparency = Add<sideMenuTransparency>("sideMenuTransparency", sideMenu.transform).gameObject;
        GameObject fadeOut = Add<sideMenuFadeOut>("sideMenuFadeOut", sideMenu.transform).gameObject;

        // UIController goes on the Canvas object itself, after every object it is wired to exists.
        UIController uic = canvas.gameObject.AddComponent<UIController>();
        uic.isIOS = isIOS;
        uic.cam2 = cam;
        uic.camSR = baked;
        uic.posMarkerTL = tl;
        uic.posMarkerBR = br;
        uic.sideMenu = sideMenu;
        uic.codeListDisplay = codeListDisplay;
        uic.settingsMsgBox = settingsMsgBox;
        uic.saveArtName = saveArt;
        uic.filmFestivalMsg = festival.gameObject;
        uic.sideItemsToHide = new[] { rotationPt, transparency, fadeOut, Obj("sideItem4", sideMenu.transform) };
        uic.helpMessageBox = Obj("helpMessageBox", ui);
        uic.helpScreen1 = Obj("helpScreen1", uic.helpMessageBox.transform);
        uic.helpScreen2 = Obj("helpScreen2", uic.helpMessageBox.transform);
        uic.helpScreen3 = Obj("helpScreen3", uic.helpMessageBox.transform);
        uic.helpScreen4 = Obj("helpScreen4", uic.helpMessageBox.transform);
        uic.whiteBox = Picture("whiteBox", canvas, 0).gameObject.AddComponent<Animator>();
        // The "flash" clip runs Flash on the white box's own image, which starts transparent.
        uic.whiteBox.clips["flash"] = () => Flash(uic.whiteBox.GetComponent<Image>());
        Fill();
    }

    /// <summary>The title card shows for two seconds; its last frame calls endAnimation.</summary>
    static IEnumerator TitleCard(filmFestivalIntro intro)
    {
        yield return new WaitForSeconds(2);
        intro.endAnimation();
    }

    static IEnumerator Flash(Image white)
    {
        // Alpha falls from 1 to 0 in steps of 1/30 over 31 frames, the first fully opaque.
        for (int i = 30; i >= 0; i--)
        {
            white.color = new Color(1, 1, 1, i / 30f);
            yield return null;
        }
    }

    static GameObject Toggle(string name, ToggleGroup group)
    {
        // The GameObject is returned because the controllers' toggle fields hold objects, not
        // Toggles.
        Toggle toggle = Add<Toggle>(name, group.transform);
        toggle.group = group;
        return toggle.gameObject;
    }

    /// <summary>
    /// A code block template: its script, a codeItemData of the block's type (the template's
    /// name), a DragController, and its own object in the field whose name ends in GameObject.
    /// </summary>
    static T Block<T>(string itemType, Transform templates) where T : MonoBehaviour
    {
        T block = Add<T>(itemType, templates);
        codeItemData data = block.gameObject.AddComponent<codeItemData>();
        data.codeItemType = itemType;
        // Only T's public fields are checked. For objectShape, itemData gets the data, dragCont a
        // new DragController and shapeGameObject the block's object; highlightEdge lacks the
        // GameObject ending and is left to Fill.
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(codeItemData)) f.SetValue(block, data);
            // Each DragController field gets its own newly added component.
            if (f.FieldType == typeof(DragController)) f.SetValue(block, block.gameObject.AddComponent<DragController>());
            if (f.FieldType == typeof(GameObject) && f.Name.EndsWith("GameObject")) f.SetValue(block, block.gameObject);
        }
        return block;
    }

    /// <summary>
    /// Gives each unset reference field of the project's scripts the scene's component of that
    /// type (project scripts only), else a new child object named after the field. A holder's
    /// shape is set when it is drawn.
    /// </summary>
    static void Fill()
    {
        // The project's scripts are those in UIController's assembly; engine and UI components are
        // not filled.
        Assembly project = typeof(UIController).Assembly;
        bool changed = true;
        // Passes repeat until one changes nothing, because a project component added in one pass
        // brings unset fields of its own.
        while (changed)
        {
            changed = false;
            // ToList takes a snapshot, as the loop adds objects and components while it runs.
            foreach (Component c in Engine.FindAll<Component>().Where(c => c.GetType().Assembly == project).ToList())
            {
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Skipped: fields already set, a shapeHolder's shape, and fields whose type is
                    // neither GameObject nor a component, such as Sprite or an array.
                    if (f.GetValue(c) != null || (c is shapeHolder && f.Name == "shape") || !typeof(Object).IsAssignableFrom(f.FieldType) || !(f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType))) continue;
                    // A project-type field takes the first scene component that is an instance of
                    // it, subclasses included; engine and UI types are never looked up.
                    Object found = f.FieldType.Assembly == project ? Engine.FindAll<Component>().FirstOrDefault(f.FieldType.IsInstanceOfType) : null;
                    GameObject child = found == null ? Obj(f.Name, c.transform) : null;
                    // Otherwise a GameObject field gets the new child, a Transform field gets its
                    // transform, and any other field gets its component type added to the child: a
                    // Text field named displayedVal gets a child named displayedVal carrying a new
                    // Text.
                    f.SetValue(c, found ?? (f.FieldType == typeof(GameObject) ? child : f.FieldType == typeof(Transform) ? child.transform : child.AddComponent(f.FieldType)));
                    changed = true;
                }
            }
        }
    }
}
