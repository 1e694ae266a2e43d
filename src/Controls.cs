// Stands in for the C# class that the Input System generates from the game's input actions
// asset (maps Keyboard, Mouse and CameraMovement with their default bindings).
using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions; InputManager holds the one shared instance.
/// </summary>
public partial class Controls
{
    /// <summary>
    /// The single asset parsed in the constructor. Every InputAction held in the private fields
    /// below belongs to one of its three maps, so enabling or disabling the asset affects all of
    /// them together.
    /// </summary>
    public InputActionAsset asset { get; }

    /// <summary>
    /// Parses the JSON first and only then looks up maps and actions by name, because the lookups
    /// need the asset to exist. The names passed to FindActionMap and FindAction must match the
    /// JSON exactly. throwIfNotFound makes a mismatch throw here, instead of leaving a field null
    /// to fail later at its first use.
    /// </summary>
    public Controls()
    {
        // Actions declared as Button read 1 while their control is pressed and 0 otherwise; Value
        // actions with an Axis or Vector2 control type read a float or a Vector2. Bindings name
        // their action by string. Each composite entry must be directly followed by the part
        // bindings that feed it, so moving those lines apart would detach the parts from their
        // composite. controlSchemes is empty and no binding sets groups, so every binding is
        // active for whatever device supplies it.
        asset = InputActionAsset.FromJson(@"{
            ""name"": ""Controls"",
            ""maps"": [
                {
                    ""name"": ""Keyboard"",
                    ""actions"": [
                        { ""name"": ""EnterEscMenu"", ""type"": ""Button"" },
                        { ""name"": ""ResetMode"", ""type"": ""Button"" },
                        { ""name"": ""PlaceBlessings"", ""type"": ""Button"" },
                        { ""name"": ""RemoveBlessings"", ""type"": ""Button"" },
                        { ""name"": ""ToggleFastForward"", ""type"": ""Button"" },
                        { ""name"": ""StartWave"", ""type"": ""Button"" },
                        { ""name"": ""OpenUpgradeTree"", ""type"": ""Button"" },
                        { ""name"": ""SelectSpirit1"", ""type"": ""Button"" },
                        { ""name"": ""SelectSpirit2"", ""type"": ""Button"" },
                        { ""name"": ""SelectSpirit3"", ""type"": ""Button"" },
                        { ""name"": ""SelectSpirit4"", ""type"": ""Button"" },
                        { ""name"": ""SelectSpirit5"", ""type"": ""Button"" },
                        { ""name"": ""SelectSpirit6"", ""type"": ""Button"" },
                        { ""name"": ""SelectSpirit7"", ""type"": ""Button"" },
                        { ""name"": ""SelectSpirit8"", ""type"": ""Button"" },
                        { ""name"": ""SelectSpirit9"", ""type"": ""Button"" },
                        { ""name"": ""SelectSpirit10"", ""type"": ""Button"" },
                        { ""name"": ""CycleTargeting"", ""type"": ""Value"", ""expectedControlType"": ""Axis"" },
                        { ""name"": ""CycleGroundOrAir"", ""type"": ""Value"", ""expectedControlType"": ""Axis"" },
                        { ""name"": ""MoveSpiritAccessory"", ""type"": ""Button"" }
                    ],
                    ""bindings"": [
                        { ""path"": ""<Keyboard>/escape"", ""action"": ""EnterEscMenu"" },
                        { ""path"": ""<Keyboard>/r"", ""action"": ""ResetMode"" },
                        { ""path"": ""<Keyboard>/b"", ""action"": ""PlaceBlessings"" },
                        { ""path"": ""<Keyboard>/n"", ""action"": ""RemoveBlessings"" },
                        { ""path"": ""<Keyboard>/f"", ""action"": ""ToggleFastForward"" },
                        { ""path"": ""<Keyboard>/space"", ""action"": ""StartWave"" },
                        { ""path"": ""<Keyboard>/u"", ""action"": ""OpenUpgradeTree"" },
                        { ""path"": ""<Keyboard>/1"", ""action"": ""SelectSpirit1"", ""processors"": ""Scale(factor=0)"" },
                        { ""path"": ""<Keyboard>/2"", ""action"": ""SelectSpirit2"", ""processors"": ""Scale(factor=1)"" },
                        { ""path"": ""<Keyboard>/3"", ""action"": ""SelectSpirit3"", ""processors"": ""Scale(factor=2)"" },
                        { ""path"": ""<Keyboard>/4"", ""action"": ""SelectSpirit4"", ""processors"": ""Scale(factor=3)"" },
                        { ""path"": ""<Keyboard>/5"", ""action"": ""SelectSpirit5"", ""processors"": ""Scale(factor=4)"" },
                        { ""path"": ""<Keyboard>/6"", ""action"": ""SelectSpirit6"", ""processors"": ""Scale(factor=5)"" },
                        { ""path"": ""<Keyboard>/7"", ""action"": ""SelectSpirit7"", ""processors"": ""Scale(factor=6)"" },
                        { ""path"": ""<Keyboard>/8"", ""action"": ""SelectSpirit8"", ""processors"": ""Scale(factor=7)"" },
                        { ""path"": ""<Keyboard>/9"", ""action"": ""SelectSpirit9"", ""processors"": ""Scale(factor=8)"" },
                        { ""path"": ""<Keyboard>/0"", ""action"": ""SelectSpirit10"", ""processors"": ""Scale(factor=9)"" },
                        { ""name"": ""1D Axis"", ""path"": ""1DAxis"", ""action"": ""CycleTargeting"", ""isComposite"": true },
                        { ""name"": ""positive"", ""path"": ""<Keyboard>/e"", ""action"": ""CycleTargeting"", ""isPartOfComposite"": true },
                        { ""name"": ""negative"", ""path"": ""<Keyboard>/q"", ""action"": ""CycleTargeting"", ""isPartOfComposite"": true },
                        { ""name"": ""1D Axis"", ""path"": ""1DAxis"", ""action"": ""CycleGroundOrAir"", ""isComposite"": true },
                        { ""name"": ""positive"", ""path"": ""<Keyboard>/x"", ""action"": ""CycleGroundOrAir"", ""isPartOfComposite"": true },
                        { ""name"": ""negative"", ""path"": ""<Keyboard>/z"", ""action"": ""CycleGroundOrAir"", ""isPartOfComposite"": true },
                        { ""path"": ""<Keyboard>/m"", ""action"": ""MoveSpiritAccessory"" }
                    ]
                },
                {
                    ""name"": ""Mouse"",
                    ""actions"": [
                        { ""name"": ""Click"", ""type"": ""Button"" },
                        { ""name"": ""Position"", ""type"": ""Value"", ""expectedControlType"": ""Vector2"" }
                    ],
                    ""bindings"": [
                        { ""path"": ""<Mouse>/leftButton"", ""action"": ""Click"" },
                        { ""path"": ""<Mouse>/position"", ""action"": ""Position"" }
                    ]
                },
                {
                    ""name"": ""CameraMovement"",
                    ""actions"": [
                        { ""name"": ""MoveCamera"", ""type"": ""Button"" },
                        { ""name"": ""ZoomCamera"", ""type"": ""Value"", ""expectedControlType"": ""Axis"" }
                    ],
                    ""bindings"": [
                        { ""path"": ""<Mouse>/middleButton"", ""action"": ""MoveCamera"" },
                        { ""path"": ""<Mouse>/scroll/y"", ""action"": ""ZoomCamera"", ""processors"": ""Clamp(min=-1,max=1)"" }
                    ]
                }
            ],
            ""controlSchemes"": []
        }");
        // Keyboard
        InputActionMap keyboard = asset.FindActionMap("Keyboard", throwIfNotFound: true);
        m_Keyboard_EnterEscMenu = keyboard.FindAction("EnterEscMenu", throwIfNotFound: true);
        m_Keyboard_ResetMode = keyboard.FindAction("ResetMode", throwIfNotFound: true);
        m_Keyboard_PlaceBlessings = keyboard.FindAction("PlaceBlessings", throwIfNotFound: true);
        m_Keyboard_RemoveBlessings = keyboard.FindAction("RemoveBlessings", throwIfNotFound: true);
        m_Keyboard_ToggleFastForward = keyboard.FindAction("ToggleFastForward", throwIfNotFound: true);
        m_Keyboard_StartWave = keyboard.FindAction("StartWave", throwIfNotFound: true);
        m_Keyboard_OpenUpgradeTree = keyboard.FindAction("OpenUpgradeTree", throwIfNotFound: true);
        // The Scale processors on the digit bindings multiply the pressed value of 1 by one less
        // than the spirit number, so SelectSpirit3 reads 2 while key 3 is held and SelectSpirit10
        // (key 0) reads 9. SelectSpirit1 uses factor 0, so its value reads 0 whether its key is
        // held or not.
        m_Keyboard_SelectSpirit1 = keyboard.FindAction("SelectSpirit1", throwIfNotFound: true);
        m_Keyboard_SelectSpirit2 = keyboard.FindAction("SelectSpirit2", throwIfNotFound: true);
        m_Keyboard_SelectSpirit3 = keyboard.FindAction("SelectSpirit3", throwIfNotFound: true);
        m_Keyboard_SelectSpirit4 = keyboard.FindAction("SelectSpirit4", throwIfNotFound: true);
        m_Keyboard_SelectSpirit5 = keyboard.FindAction("SelectSpirit5", throwIfNotFound: true);
        m_Keyboard_SelectSpirit6 = keyboard.FindAction("SelectSpirit6", throwIfNotFound: true);
        m_Keyboard_SelectSpirit7 = keyboard.FindAction("SelectSpirit7", throwIfNotFound: true);
        m_Keyboard_SelectSpirit8 = keyboard.FindAction("SelectSpirit8", throwIfNotFound: true);
        m_Keyboard_SelectSpirit9 = keyboard.FindAction("SelectSpirit9", throwIfNotFound: true);
        m_Keyboard_SelectSpirit10 = keyboard.FindAction("SelectSpirit10", throwIfNotFound: true);
        // CycleTargeting comes from a 1D axis composite: E alone gives +1, Q alone gives -1, and
        // neither or both held gives 0, so one float carries both directions.
        m_Keyboard_CycleTargeting = keyboard.FindAction("CycleTargeting", throwIfNotFound: true);
        // Same composite layout as CycleTargeting, with X giving +1 and Z giving -1.
        m_Keyboard_CycleGroundOrAir = keyboard.FindAction("CycleGroundOrAir", throwIfNotFound: true);
        m_Keyboard_MoveSpiritAccessory = keyboard.FindAction("MoveSpiritAccessory", throwIfNotFound: true);
        // Mouse
        InputActionMap mouse = asset.FindActionMap("Mouse", throwIfNotFound: true);
        // Click follows the left mouse button as a Button; Position reads the pointer's screen
        // position as a Vector2 in pixels.
        m_Mouse_Click = mouse.FindAction("Click", throwIfNotFound: true);
        m_Mouse_Position = mouse.FindAction("Position", throwIfNotFound: true);
        // CameraMovement
        InputActionMap cameraMovement = asset.FindActionMap("CameraMovement", throwIfNotFound: true);
        // The middle mouse button is bound as a Button, so MoveCamera reads 1 while it is held and
        // 0 after release.
        m_CameraMovement_MoveCamera = cameraMovement.FindAction("MoveCamera", throwIfNotFound: true);
        // ZoomCamera reads the vertical scroll delta clamped to the range -1 to 1. A scroll event
        // reporting 120 reaches callers as 1 and one reporting -240 as -1, so a single read never
        // exceeds one unit whatever the device reports.
        m_CameraMovement_ZoomCamera = cameraMovement.FindAction("ZoomCamera", throwIfNotFound: true);
    }

    /// <summary>
    /// Turns on every map in the asset at once. Input System actions start disabled, so none of
    /// these report values or fire callbacks until this has been called. The class has no matching
    /// Disable, so turning them off again means calling asset.Disable() directly.
    /// </summary>
    public void Enable()
    {
        asset.Enable();
    }

    // Keyboard
    private readonly InputAction m_Keyboard_EnterEscMenu;
    private readonly InputAction m_Keyboard_ResetMode;
    private readonly InputAction m_Keyboard_PlaceBlessings;
    private readonly InputAction m_Keyboard_RemoveBlessings;
    private readonly InputAction m_Keyboard_ToggleFastForward;
    private readonly InputAction m_Keyboard_StartWave;
    private readonly InputAction m_Keyboard_OpenUpgradeTree;
    private readonly InputAction m_Keyboard_SelectSpirit1;
    private readonly InputAction m_Keyboard_SelectSpirit2;
    private readonly InputAction m_Keyboard_SelectSpirit3;
    private readonly InputAction m_Keyboard_SelectSpirit4;
    private readonly InputAction m_Keyboard_SelectSpirit5;
    private readonly InputAction m_Keyboard_SelectSpirit6;
    private readonly InputAction m_Keyboard_SelectSpirit7;
    private readonly InputAction m_Keyboard_SelectSpirit8;
    private readonly InputAction m_Keyboard_SelectSpirit9;
    private readonly InputAction m_Keyboard_SelectSpirit10;
    private readonly InputAction m_Keyboard_CycleTargeting;
    private readonly InputAction m_Keyboard_CycleGroundOrAir;
    private readonly InputAction m_Keyboard_MoveSpiritAccessory;

    /// <summary>
    /// A lightweight view over the Keyboard actions that stores only the Controls reference. Each
    /// property reads the wrapper's field, so every copy hands back the same InputAction objects. A
    /// default-constructed instance has a null wrapper and throws NullReferenceException from any
    /// property.
    /// </summary>
    public struct KeyboardActions
    {
        private Controls m_Wrapper;

        public KeyboardActions(Controls wrapper)
        {
            m_Wrapper = wrapper;
        }

        public InputAction EnterEscMenu => m_Wrapper.m_Keyboard_EnterEscMenu;
        public InputAction ResetMode => m_Wrapper.m_Keyboard_ResetMode;
        public InputAction PlaceBlessings => m_Wrapper.m_Keyboard_PlaceBlessings;
        public InputAction RemoveBlessings => m_Wrapper.m_Keyboard_RemoveBlessings;
        public InputAction ToggleFastForward => m_Wrapper.m_Keyboard_ToggleFastForward;
        public InputAction StartWave => m_Wrapper.m_Keyboard_StartWave;
        public InputAction OpenUpgradeTree => m_Wrapper.m_Keyboard_OpenUpgradeTree;
        public InputAction SelectSpirit1 => m_Wrapper.m_Keyboard_SelectSpirit1;
        public InputAction SelectSpirit2 => m_Wrapper.m_Keyboard_SelectSpirit2;
        public InputAction SelectSpirit3 => m_Wrapper.m_Keyboard_SelectSpirit3;
        public InputAction SelectSpirit4 => m_Wrapper.m_Keyboard_SelectSpirit4;
        public InputAction SelectSpirit5 => m_Wrapper.m_Keyboard_SelectSpirit5;
        public InputAction SelectSpirit6 => m_Wrapper.m_Keyboard_SelectSpirit6;
        public InputAction SelectSpirit7 => m_Wrapper.m_Keyboard_SelectSpirit7;
        public InputAction SelectSpirit8 => m_Wrapper.m_Keyboard_SelectSpirit8;
        public InputAction SelectSpirit9 => m_Wrapper.m_Keyboard_SelectSpirit9;
        public InputAction SelectSpirit10 => m_Wrapper.m_Keyboard_SelectSpirit10;
        public InputAction CycleTargeting => m_Wrapper.m_Keyboard_CycleTargeting;
        public InputAction CycleGroundOrAir => m_Wrapper.m_Keyboard_CycleGroundOrAir;
        public InputAction MoveSpiritAccessory => m_Wrapper.m_Keyboard_MoveSpiritAccessory;
    }

    /// <summary>
    /// Builds a new KeyboardActions on every access. This costs only a small struct, and because
    /// the struct reads through to this object's fields, callers may keep either the struct or the
    /// InputActions it returns.
    /// </summary>
    public KeyboardActions Keyboard => new KeyboardActions(this);

    // Mouse
    private readonly InputAction m_Mouse_Click;
    private readonly InputAction m_Mouse_Position;

    /// <summary>
    /// Same view pattern as KeyboardActions, over the two Mouse actions found in the constructor.
    /// </summary>
    public struct MouseActions
    {
        private Controls m_Wrapper;

        public MouseActions(Controls wrapper)
        {
            m_Wrapper = wrapper;
        }

        public InputAction Click => m_Wrapper.m_Mouse_Click;
        public InputAction Position => m_Wrapper.m_Mouse_Position;
    }

    /// <summary>
    /// A fresh struct on every access, reading through to the same shared Mouse actions.
    /// </summary>
    public MouseActions Mouse => new MouseActions(this);

    // CameraMovement
    private readonly InputAction m_CameraMovement_MoveCamera;
    private readonly InputAction m_CameraMovement_ZoomCamera;

    /// <summary>
    /// Same view pattern for the camera map; its properties return the MoveCamera and ZoomCamera
    /// actions looked up in the constructor.
    /// </summary>
    public struct CameraMovementActions
    {
        private Controls m_Wrapper;

        public CameraMovementActions(Controls wrapper)
        {
            m_Wrapper = wrapper;
        }

        public InputAction MoveCamera => m_Wrapper.m_CameraMovement_MoveCamera;
        public InputAction ZoomCamera => m_Wrapper.m_CameraMovement_ZoomCamera;
    }

    /// <summary>
    /// A fresh struct on every access, over the shared camera actions.
    /// </summary>
    public CameraMovementActions CameraMovement => new CameraMovementActions(this);
}
