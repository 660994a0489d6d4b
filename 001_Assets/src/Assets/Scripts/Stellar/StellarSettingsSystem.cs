/*
 * Applies player settings to the engine and uploads bug reports. It covers locale selection
 * through Unity Localization, resolution and fullscreen mode, URP render scale and MSAA, vsync,
 * frame cap, quality level and light shadows. The URP asset is fetched lazily from
 * GraphicsSettings and cached for the render scale and MSAA setters. The resolution list is built
 * on demand from Screen.resolutions, keeping only distinct 16:9 sizes, and GetCurrentResolution
 * matches the screen against that list. Bug reports go through the brainCloud file service into a
 * logs folder, one upload per part.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using BrainCloud;


    public class StellarSettingsSystem : StellarMonoBehaviour
    {
        /// <summary>
        /// Filled by SetScreenResolutions; NonSerialized keeps Unity from saving it with the
        /// component.
        /// </summary>
        [NonSerialized] public List<Resolution> ScreenResolutions = new List<Resolution>();

        /// <summary>
        /// Cached by GetPipelineAsset on first use.
        /// </summary>
        private UniversalRenderPipelineAsset renderPipelineAsset;

        /// <summary>
        /// ForceEnglishLanguage selects the first available locale, so the result depends on the
        /// locale order in the Localization settings.
        /// </summary>
        public void Initialize()
        {
            if (stellarData.ForceEnglishLanguage)
            {
                LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[0];
            }
        }

        public UniversalRenderPipelineAsset GetPipelineAsset()
        {
            if (renderPipelineAsset == null)
            {
                // Read once and reused, so later renderScale and msaaSampleCount changes go to
                // this same pipeline asset.
                renderPipelineAsset = (UniversalRenderPipelineAsset)GraphicsSettings.defaultRenderPipeline;
            }

            return renderPipelineAsset;
        }

        /// <summary>
        /// "default" keeps the current locale; otherwise every locale whose identifier equals
        /// languageCode is selected in turn, the last match winning, and an unknown code changes
        /// nothing.
        /// </summary>
        public void SetLanguage(string languageCode)
        {
            if (languageCode == "default")
            {
                return;
            }

            foreach (var l in LocalizationSettings.AvailableLocales.Locales)
            {
                if (l.Identifier == languageCode)
                {
                    LocalizationSettings.SelectedLocale = l;
                }
            }
        }

        public string GetCurrentLanguageCode()
        {
            // Returns the code of the selected locale, or an empty string if none of the available
            // locales is selected.
            foreach (var l in LocalizationSettings.AvailableLocales.Locales)
            {
                if (l == LocalizationSettings.SelectedLocale)
                {
                    return l.Identifier.Code;
                }
            }

            return "";
        }

        public void ChangeResolution(int resolutionWidth, int resolutionHeight)
        {
            // Keeps whatever fullscreen mode is currently active.
            ChangeResolution(resolutionWidth, resolutionHeight, Screen.fullScreenMode);
        }

        public void SetRenderScale(float renderScale)
        {
            // Clamped to [1, 2], so downscaling is not possible: 0.5 becomes 1 and 3 becomes 2.
            renderScale = Mathf.Clamp(renderScale, 1f, 2f);
            GetPipelineAsset().renderScale = renderScale;
        }

        public void ChangeResolution(int resolutionWidth, int resolutionHeight, FullScreenMode fullScreenMode)
        {
            // Zero means the display's native size, e.g. (0, 0) on a 2560x1440 monitor requests
            // 2560x1440; each axis is substituted independently.
            if (resolutionWidth == 0)
            {
                resolutionWidth = Display.main.systemWidth;
            }

            if (resolutionHeight == 0)
            {
                resolutionHeight = Display.main.systemHeight;
            }

            Screen.SetResolution(resolutionWidth, resolutionHeight, fullScreenMode);
        }

        public void ChangeFullscreenMode(FullScreenMode fullScreenMode)
        {
            Screen.fullScreenMode = fullScreenMode;
        }

        /// <summary>
        /// Builds the list lazily; with no 16:9 modes at all it returns a fixed 1920x1080 at 60 Hz.
        /// Otherwise it matches the current resolution by width and height only, ignoring refresh
        /// rate, and falls back to the last list entry.
        /// </summary>
        public Resolution GetCurrentResolution()
        {
            if (ScreenResolutions.Count == 0)
            {
                SetScreenResolutions();
            }

            if (ScreenResolutions.Count == 0)
            {
                return new Resolution { width = 1920, height = 1080, refreshRateRatio = new RefreshRate { numerator = 60, denominator = 1 } };
            }

            for (var i = 0; i < ScreenResolutions.Count; i++)
            {
                if (Screen.currentResolution.width == ScreenResolutions[i].width)
                {
                    if (Screen.currentResolution.height == ScreenResolutions[i].height)
                    {
                        return ScreenResolutions[i];
                    }
                }
            }

            var lastIndex = ScreenResolutions.Count - 1;

            return ScreenResolutions[lastIndex];
        }

        public void SetScreenResolutions()
        {
            // Rebuilt from scratch on each call.
            ScreenResolutions.Clear();
            var resolutions = Screen.resolutions;
            for (var i = 0; i < resolutions.Length; i++)
            {
                // Floats keep the ratio test from integer truncation: 1920/16 = 120 and 1080/9 =
                // 120 match, while 1280x1024 gives 80 against about 113.8 and is skipped.
                float width = resolutions[i].width;
                float height = resolutions[i].height;

                if (width / 16 == height / 9f)
                {
                    // Screen.resolutions lists a size once per refresh rate, so only the first
                    // refresh rate seen for each size is kept.
                    var alreadyAdded = false;
                    for (var j = 0; j < ScreenResolutions.Count; j++)
                    {
                        var screenResolution = ScreenResolutions[j];

                        if (resolutions[i].width == screenResolution.width &&
                            resolutions[i].height == screenResolution.height)
                        {
                            alreadyAdded = true;
                        }
                    }

                    if (!alreadyAdded)
                    {
                        ScreenResolutions.Add(resolutions[i]);
                    }
                }
            }

            // When IsSteamDeck reports true, 16:9 entries under 720 pixels high, such as 1024x576,
            // are dropped.
            var systemSystem = StellarManager.Instance.PlatformSystem as StellarPCSystem;
            if (systemSystem.IsSteamDeck())
            {
                //remove any lower resolutions past, as no one uses it on portable consoles
                var lowerResolutions = new List<Resolution>();
                // Entries are collected first and removed afterwards, because a List can't be
                // modified while a foreach enumerates it.
                foreach (var resolution in ScreenResolutions)
                {
                    if (resolution.height < 720)
                    {
                        lowerResolutions.Add(resolution);
                    }
                }

                foreach (var resolution in lowerResolutions)
                {
                    ScreenResolutions.Remove(resolution);
                }
            }
        }

        public void SetVsync(bool vSyncCount)
        {
            // true gives vSyncCount 1 (sync to every refresh), false gives 0; turning vsync on
            // also clears the frame cap, while turning it off leaves targetFrameRate as it is
            // until SetFrameLimit is called.
            QualitySettings.vSyncCount = Convert.ToInt32(vSyncCount);

            if (vSyncCount)
            {
                Application.targetFrameRate = -1;
            }
        }

        public void SetFrameLimit(int framerate)
        {
            // Zero means the default of 60, e.g. SetFrameLimit(0) caps at 60 and
            // SetFrameLimit(144) at 144.
            var frameLimit = 60;
            if (framerate != 0)
            {
                frameLimit = framerate;
            }

            Application.targetFrameRate = frameLimit;
        }

        public void SetQualityLevel(int qualityLevel)
        {
            // Index into the project's Quality settings list.
            QualitySettings.SetQualityLevel(qualityLevel);
        }

        public void SetAntialiasing(int samplesPerPixel)
        {
            // MSAA samples per pixel on the cached URP asset, e.g. 1, 2, 4 or 8.
            GetPipelineAsset().msaaSampleCount = samplesPerPixel;
        }

        public void ChangeAllShadowsMode(LightShadows mode)
        {
            // Only active lights present at call time are changed; lights in scenes loaded later
            // keep their own shadow setting.
            var lights = FindObjectsByType<Light>(FindObjectsSortMode.None);
            foreach (var light in lights)
            {
                light.shadows = mode;
            }
        }

        /// <summary>
        /// The save goes up as fileName + "_save", the log always as UTF-8 text in fileName +
        /// ".txt", and the screenshot as fileName + ".png"; null save or screenshot data is
        /// skipped. Each upload is started separately, with no ordering of completion.
        /// </summary>
        public void SendBugReport(string fileName, string logFile, byte[] screenshot, byte[] saveFile)
        {
            if (saveFile != null)
            {
                UploadFile(fileName + "_save", saveFile);
            }

            var logFileBytes = Encoding.UTF8.GetBytes(logFile);
            UploadFile(fileName + ".txt", logFileBytes);

            if (screenshot != null)
            {
                UploadFile(fileName + ".png", screenshot);
            }
        }

        private void UploadFile(string fileName, byte[] bytes)
        {
            // Every part goes into "/logs/" as shareable with overwrite on, so reusing a fileName
            // replaces the earlier upload.
            var logFolder = "/logs/";
            var shareable = true;
            var overwrite = true;
            // The callbacks only log; the caller gets no success or failure result.
            StellarManager.Instance.OnlineSystem.BrainCloudWrapper.FileService.UploadFileFromMemory(logFolder, fileName, shareable, overwrite, bytes, (response, cbObject) =>
            {
                Debug.Log("Successfully uploaded " + fileName + " to cloud.");
            }, (status, code, error, cbObject) =>
            {
                Debug.LogError("Failed to upload log: " + error);
            });
        }
    }
