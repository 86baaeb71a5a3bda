/*
 * Runs the photo mode highlight and pays out the photo of the day at day end. CreateCakesInstances
 * gives every cake that is not stacked on another a colour whose blue and alpha bytes identify it.
 * Each frame in photo mode, Draw renders those cakes in their colours for the mask camera; every
 * few frames HighlightCake dispatches a compute shader over the mask, reads back the dominant
 * colour, maps it to a cake and outlines only that cake. At day end the data component's result is
 * applied to the player's stats. CreateCakesInstances must run before photo mode for any cake to
 * be found, and ClearCakesInstances empties the list again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CS.GUI;
using TMPro;
using UnityEngine;
using WIUtils;

namespace Baking.PhotoOfTheDay
{
    public class PhotoOfTheDayManager : TemporalSingleton<PhotoOfTheDayManager>
    {
        public readonly string CakesCookiesScreensPrefix = "cakescookies.";
        
        /// <summary>
        /// Per-cake entries: the cake, its identifying colour and the mesh renderers drawn into the
        /// mask.
        /// </summary>
        public List<Tuple<Cake, Color32, MeshRenderer[]>> InstancedObjects { get; private set; } = new List<Tuple<Cake, Color32, MeshRenderer[]>>();
        public PhotoOfTheDayHelperProcessComponent PhotoOfTheDayHelperProcessComponent { get; private set; }
        public PhotoOfTheDayDataComponent PhotoOfTheDayDataComponent { get; private set; }
        public Tuple<Cake, Color32, MeshRenderer[]> SelectedInstancedObject { get; private set; }
        public Cake CurrentSelectedCake => SelectedInstancedObject?.Item1;
        /// <summary>
        /// Result of the last day-end payout: reaction counts per type, their points and the perk
        /// points, or null when nothing was paid.
        /// </summary>
        public Tuple<Dictionary<SocialReactionType, int>, int, int> CurrentPhotoOfTheDayCakeData { get; private set; }
        public bool CanShowHighlightOnCake { get; set; } = true;

        private readonly Color32 Black = new Color32(0, 0, 0, 0);
        [SerializeField] private ComputeShader photoOfTheDayColorFinderShader;
        [SerializeField, Range(0, 1)] private float minProportionToOverall = 0.3f;
        [SerializeField] private RenderTexture renderTexture;
        [SerializeField] private float outlineEffectFillAmount = 0.25f;
        [SerializeField] private Material material;
        [SerializeField] private Camera photoOfTheDayCamera;
        [SerializeField, Range(1, 10)] private int frequencyOfAnalyzeImage = 4;
        public readonly float DefaultOutlineEffectFillAmountValue;
        /// <summary>
        /// Resolution passed to the shader for the mask texture.
        /// </summary>
        private int maskRenderTextureSize = 96;
        private int cakesLimitOnScreen = 100;
        /// <summary>
        /// Sets both the number of thread groups dispatched and the number of Vector4 results in
        /// the buffer, so the buffer and outputData always have the same length.
        /// </summary>
        private int numberOfThreadGroups = 1;
        private const string KERNEL_NAME = "Main";
        private const string INPUT_TEXTURE_RESOLUTION_PROPERTY_NAME = "InputTexturesResolution";
        private const string INPUT_CAKES_LIMIT_ON_SCREEN_PROPERTY_NAME = "CakesLimitOnScreen";
        private const string BASE_MASK_PROPERTY_NAME = "BaseMask";
        private const string OUTPUT_DATA_PROPERTY_NAME = "Output";
        private static readonly int Color = Shader.PropertyToID("_Color");
        private int shaderKernelIndex;
        private ComputeBuffer computeBuffer;
        private Coroutine getDataFromBufferCorutine;
        private Vector4[] outputData;
        private Material instanceOfMaterial;
        private MaterialPropertyBlock properties;

        /// <summary>
        /// Subscribes to the day-ending event only once the day flow exists, waiting for it if
        /// needed; OnSingletonDestroy removes the handler. The mask material is copied with
        /// instancing enabled so the shared asset is not changed. The output buffer uses a 16-byte
        /// stride to match the Vector4 readback.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            
            Game.Coroutines.StartWaitForPredicate(
                () => Game.CurrentBakingGameService?.DayFlow != null,
                () =>
                {
                    if (Game.CurrentBakingGameService?.DayFlow != null)
                    {
                        Game.CurrentBakingGameService.DayFlow.StartDayEndingProcess += OnStartDayEndingProcess;
                    }
                });
            
            instanceOfMaterial = Instantiate(material);
            instanceOfMaterial.enableInstancing = true;
            properties = new MaterialPropertyBlock();
            
            PhotoOfTheDayHelperProcessComponent = GetComponent<PhotoOfTheDayHelperProcessComponent>();
            PhotoOfTheDayDataComponent = GetComponent<PhotoOfTheDayDataComponent>();
            
            shaderKernelIndex = photoOfTheDayColorFinderShader.FindKernel(KERNEL_NAME);
            
            computeBuffer = new ComputeBuffer(numberOfThreadGroups, sizeof(float) * 4);
            outputData = new Vector4[numberOfThreadGroups];
            // Enables random-write access on the mask texture before it is bound to the kernel.
            renderTexture.enableRandomWrite = true;
        }

        /// <summary>
        /// Only the reaction counts and the perk points are applied here. The result is kept in
        /// CurrentPhotoOfTheDayCakeData, so the random reaction numbers, computed once, stay the
        /// same for anyone who reads them later.
        /// </summary>
        private void OnStartDayEndingProcess()
        {
            CurrentPhotoOfTheDayCakeData = PhotoOfTheDayDataComponent.GetPhotoOfTheDayResultData();
            if (CurrentPhotoOfTheDayCakeData == null)
            {
                return;
            }

            foreach (KeyValuePair<SocialReactionType, int> element in CurrentPhotoOfTheDayCakeData.Item1)
            {
                Game.Services.GetService<BakingService>().PlayerStats.GainReaction(element.Key,
                    SocialReactionSource.Photos, element.Value);
            }

            Game.Services.GetService<BakingService>().PlayerStats.ChangePerkPoints(
                CurrentPhotoOfTheDayCakeData.Item3);
        }

        /// <summary>
        /// Entries are added and never replaced, so calling this twice without ClearCakesInstances
        /// lists each cake twice.
        /// </summary>
        public void CreateCakesInstances()
        {
            if (Game.KitchenServices?.ObjectContainer == null)
            {
                return;
            }

            List<Cake> cakeObjects = Game.KitchenServices.ObjectContainer.GetObjects<Cake>(false);
            // Red and green are random; blue and alpha form a counter that starts at (0,1) and
            // runs 1 to 254 in alpha before blue steps up. The 254th cake gets (0,254) and the
            // 255th gets (1,0). GetInstancedObjectDataByColor matches on these two bytes only.
            byte alpha = 1;
            byte blue = 0;

            foreach (Cake cake in cakeObjects)
            {
                // A cake stacked on another cake gets no entry of its own.
                if (cake.StackingComponent.CakeIsStackedOn)
                {
                    continue;
                }

                MeshRenderer[] meshRenderers = cake.GetComponentsInChildren<MeshRenderer>(false);
                Color32 color = Extensions.GetRandomColor();
                color.a = alpha;
                color.b = blue;
                alpha++;
                if (alpha == 255)
                {
                    blue++;
                    alpha = 0;
                }

                Tuple<Cake, Color32, MeshRenderer[]> cakeData =
                    new Tuple<Cake, Color32, MeshRenderer[]>(cake, color, meshRenderers);
                InstancedObjects.Add(cakeData);
            }
        }

        public void ClearCakesInstances()
        {
            InstancedObjects.Clear();
        }

        /// <summary>
        /// Draw runs every frame because Graphics.DrawMesh renders only for the frame it is called
        /// in. The analysis runs on frames divisible by frequencyOfAnalyzeImage, which is every 4th
        /// frame with the default of 4.
        /// </summary>
        private void Update()
        {
            if (!GUIKitchen.Me.photoMode.Active || !CanShowHighlightOnCake ||
                Game.UIFacade.IsShowingBakingInGameTutorial)
            {
                return;
            }

            Draw();
            if (Time.frameCount % frequencyOfAnalyzeImage == 0)
            {
                HighlightCake();
            }
        }

        public void Draw()
        {
            foreach (Tuple<Cake, Color32, MeshRenderer[]> element in InstancedObjects)
            {
                foreach (MeshRenderer meshRenderer in element.Item3)
                {
                    float red = element.Item2.r / 255.0f;
                    float green = element.Item2.g / 255.0f;
                    float blue = element.Item2.b / 255.0f;
                    float alpha = element.Item2.a / 255.0f;
                    // The colour goes through the property block so that every cake shares one
                    // material instance while drawing in its own colour.
                    properties.SetColor(Color, new Color(red, green, blue, alpha));

                    Mesh mesh = meshRenderer.GetComponent<MeshFilter>().mesh;
                    Transform transform = meshRenderer.transform;
                    Matrix4x4 matrix = Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale);
                    // Drawn on layer 2 and only for the photo mode camera, using submesh 0.
                    Graphics.DrawMesh(mesh, matrix, instanceOfMaterial, 2, photoOfTheDayCamera, 0, properties);
                }
            }
        }

        /// <summary>
        /// A dominant colour matching Black means no cake leads the view, so the outline is removed
        /// and the selection cleared. Otherwise the matched cake keeps or gains its outline and
        /// every other outlined cake loses it; a colour that matches no cake leaves none outlined.
        /// </summary>
        private void HighlightCake()
        {
            Color32 dominantColor = GetDominantColor();
            if (dominantColor.CompareRGB(Black))
            {
                if (CurrentSelectedCake != null)
                {
                    CurrentSelectedCake.HideOutline();
                }
                SelectedInstancedObject = null;
                return;
            }
            
            SelectedInstancedObject = GetInstancedObjectDataByColor(dominantColor);
            foreach (Tuple<Cake, Color32, MeshRenderer[]> element in InstancedObjects)
            {
                if (SelectedInstancedObject != null && element.Item2.CompareRGB(SelectedInstancedObject.Item2))
                {
                    continue;
                }
                
                if (element.Item1.IsOutlined())
                {
                    element.Item1.HideOutline();
                }
            }
            
            CurrentSelectedCake?.ShowCustomOutline(true, 2);
        }

        /// <summary>
        /// Sets the shader inputs and dispatches the kernel, then starts a coroutine that reads the
        /// buffer a frame later unless one is already waiting. The returned colour comes from
        /// outputData as it was last filled, so it reflects an earlier dispatch; its 0 to 1 floats
        /// are converted to bytes through Color32.
        /// </summary>
        private Color32 GetDominantColor(Action onGetDataProcessComplete = null)
        {
            photoOfTheDayColorFinderShader.SetInt(INPUT_TEXTURE_RESOLUTION_PROPERTY_NAME, maskRenderTextureSize);
            photoOfTheDayColorFinderShader.SetInt(INPUT_CAKES_LIMIT_ON_SCREEN_PROPERTY_NAME, cakesLimitOnScreen);
            photoOfTheDayColorFinderShader.SetTexture(shaderKernelIndex, BASE_MASK_PROPERTY_NAME, renderTexture);
            photoOfTheDayColorFinderShader.SetBuffer(shaderKernelIndex, OUTPUT_DATA_PROPERTY_NAME, computeBuffer);
            photoOfTheDayColorFinderShader.Dispatch(shaderKernelIndex, numberOfThreadGroups, 1, 1);

            if (getDataFromBufferCorutine == null)
            {
                getDataFromBufferCorutine = StartCoroutine(GetData(onGetDataProcessComplete));
            }

            return new Color(outputData[0].x, outputData[0].y, outputData[0].z, outputData[0].w);
        }

        /// <summary>
        /// Waits one frame before GetData, then clears the handle so the next GetDominantColor can
        /// start a new readback.
        /// </summary>
        private IEnumerator GetData(Action onGetDataProcessComplete = null)
        {
            yield return null;
            
            computeBuffer.GetData(outputData);
            StopCoroutine(getDataFromBufferCorutine);
            getDataFromBufferCorutine = null;
            onGetDataProcessComplete?.Invoke();
        }

        /// <summary>
        /// Matches on blue and alpha only, the bytes that CreateCakesInstances made unique; returns
        /// null when no entry has them.
        /// </summary>
        private Tuple<Cake, Color32, MeshRenderer[]> GetInstancedObjectDataByColor(Color32 color)
        {
            foreach (Tuple<Cake, Color32, MeshRenderer[]> cakeData in InstancedObjects)
            {
                if (cakeData.Item2.b == color.b && cakeData.Item2.a == color.a)
                {
                    return cakeData;
                }
            }

            return null;
        }

        public void HideOutlineOnAllCakes()
        {
            InstancedObjects.ForEach(value => value.Item1.HideOutline());
        }

        /// <summary>
        /// Switches the OutlineEffect fill to this component's photo mode value; SetDefaultOutline
        /// writes DefaultOutlineEffectFillAmountValue instead.
        /// </summary>
        public void SetCustomOutline()
        {
            FpsCamera.Me.OutlineEffect.fillAmount = outlineEffectFillAmount;
        }

        public void SetDefaultOutline()
        {
            FpsCamera.Me.OutlineEffect.fillAmount = DefaultOutlineEffectFillAmountValue;
        }

        protected override void OnSingletonDestroy()
        {
            base.OnSingletonDestroy();
            computeBuffer.Release();
            
            if (Game.CurrentBakingGameService?.DayFlow != null)
            {
                Game.CurrentBakingGameService.DayFlow.StartDayEndingProcess -= OnStartDayEndingProcess;
            }
        }
    }
}
