/*
 * Keeps the photos taken for the daily highlight, marks which of today's photos is the chosen one,
 * and turns that choice into reactions and perk points at day end. Saving goes through
 * SaveYourself, which deep-copies the list into a PhotoOfTheDayDataSave. Loading runs that pack's
 * AfterLoad, which hands the list back to the manager's component and reloads each texture by
 * reference, because textures are not serialized. Only entries whose DayNumber equals the current
 * baking day count as current, so flags set on earlier days are kept but ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WIUtils;
using Newtonsoft.Json;

namespace Baking.PhotoOfTheDay
{
    public class PhotoOfTheDayDataComponent : MonoBehaviour, ISaveable
    {
        /// <summary>
        /// One photo entry. Picture is excluded from JSON and rebuilt from ReferenceToPicture after
        /// load; the other values are saved through their private fields.
        /// </summary>
        [Serializable]
        public class PhotoOfTheDayPictureData
        {
            [SerializeField, JsonProperty] private string referenceToPicture;
            [JsonIgnore] public string ReferenceToPicture { get { return referenceToPicture; } set { referenceToPicture = value; } }

            [SerializeField, JsonProperty] private List<string> hashtags;
            [JsonIgnore] public List<string> Hashtags { get { return hashtags; } set { hashtags = value; } }

            [SerializeField, JsonIgnore] private Texture2D picture;
            [JsonIgnore] public Texture2D Picture { get { return picture; } set { picture = value; } }

            [SerializeField, JsonProperty] private bool isPhotoOfTheDay;
            [JsonIgnore] public bool IsPhotoOfTheDay { get { return isPhotoOfTheDay; } set { isPhotoOfTheDay = value; } }

            [SerializeField, JsonProperty] private int photoOfTheDayCakeId;
            [JsonIgnore] public int PhotoOfTheDayCakeId { get { return photoOfTheDayCakeId; } set { photoOfTheDayCakeId = value; } }

            [SerializeField, JsonProperty] private int dayNumber;
            [JsonIgnore] public int DayNumber { get { return dayNumber; } set { dayNumber = value; } }

            public PhotoOfTheDayPictureData()
            {
            }

            /// <summary>
            /// Copies into a fresh hashtag list so that later edits to either entry's list leave
            /// the other alone; the texture reference is shared.
            /// </summary>
            public PhotoOfTheDayPictureData(PhotoOfTheDayPictureData data)
            {
                ReferenceToPicture = data.ReferenceToPicture;
                Hashtags = new List<string>(data.Hashtags);
                Picture = data.Picture;
                IsPhotoOfTheDay = data.IsPhotoOfTheDay;
                PhotoOfTheDayCakeId = data.PhotoOfTheDayCakeId;
                DayNumber = data.DayNumber;
            }
        }

        [Serializable]
        public class PhotoOfTheDayDataSave : ISavePack
        {
            /// <summary>
            /// Save payload holding copies of the component's entries, filled by Set.
            /// </summary>
            public List<PhotoOfTheDayPictureData> DataCollection = new List<PhotoOfTheDayPictureData>();

            public void Set(List<PhotoOfTheDayPictureData> dataCollection)
            {
                foreach (PhotoOfTheDayPictureData elem in dataCollection)
                {
                    DataCollection.Add(new PhotoOfTheDayPictureData(elem));
                }
            }

            /// <summary>
            /// Replaces the live component's list with the loaded one, then refills each Picture.
            /// GetPictureByReference finds the entry in that same list, whose Picture is still null
            /// after JSON, so it falls through to LoadSavesPic.
            /// </summary>
            public void AfterLoad()
            {
                List<PhotoOfTheDayPictureData> dataCollection = DataCollection;
                TemporalSingleton<PhotoOfTheDayManager>.Me.PhotoOfTheDayDataComponent.DataCollection = dataCollection;
                foreach (PhotoOfTheDayPictureData data in dataCollection)
                {
                    data.Picture = TemporalSingleton<PhotoOfTheDayManager>.Me.PhotoOfTheDayDataComponent.GetPictureByReference(data.ReferenceToPicture);
                }
            }

            public void BeforeSave()
            {
            }

            /// <summary>
            /// Always reports no binary payload, with int.MinValue as the id.
            /// </summary>
            public bool BinaryData(out int id, out byte[] data)
            {
                data = null;
                id = int.MinValue;
                return false;
            }

            public void DeserializeBinary(Dictionary<int, byte[]> data)
            {
            }
        }

        public int SavePriority => 5;

        [SerializeField] private List<PhotoOfTheDayPictureData> dataCollection;
        public List<PhotoOfTheDayPictureData> DataCollection { get { return dataCollection; } set { dataCollection = value; } }
        /// <summary>
        /// First entry flagged as the photo of the day for the current day, or null.
        /// </summary>
        public PhotoOfTheDayPictureData CurrentPhotoOfTheDayData => DataCollection.Find(value => value.IsPhotoOfTheDay == true && IsDayCorrect(value.DayNumber));
        /// <summary>
        /// Same lookup turned into a sprite; null when there is no entry or no texture.
        /// </summary>
        public Sprite CurrentPhotoOfTheDay => DataCollection.Find(value => value.IsPhotoOfTheDay == true && IsDayCorrect(value.DayNumber))?.Picture?.ToSprite() ?? null;

        public bool SaveInDefaultSave => true;

        public void Add(PhotoOfTheDayPictureData photoOfTheDayPictureData)
        {
            dataCollection.Add(photoOfTheDayPictureData);
        }

        /// <summary>
        /// Prefers the texture already held in memory and otherwise loads the saved picture for
        /// that reference.
        /// </summary>
        public Texture2D GetPictureByReference(string reference)
        {
            return DataCollection.Find(value => value.ReferenceToPicture == reference)?.Picture ??
                                    Game.SaveLoadManager.LoadSavesPic(DataCollection.Find(value => value.ReferenceToPicture == reference)?.ReferenceToPicture) ??
                                    null;
        }
        
        public Sprite GetSpriteByReference(string reference)
        {
            return DataCollection.Find(value => value.ReferenceToPicture == reference)?.Picture?.ToSprite() ??
                   null;
        }

        /// <summary>
        /// Only an entry taken today can be chosen. The previous choice is cleared before the new
        /// one is flagged, because CurrentPhotoOfTheDayData returns the first flagged entry and
        /// would otherwise still find the old one. The published notification is raised even when
        /// no entry matched.
        /// </summary>
        public void SetPhotoOfTheDay(string reference)
        {
            PhotoOfTheDayPictureData data = DataCollection.Find(value => value.ReferenceToPicture == reference && IsDayCorrect(value.DayNumber));
            if (data != null)
            {
                if (CurrentPhotoOfTheDayData != null)
                {
                    CurrentPhotoOfTheDayData.IsPhotoOfTheDay = false;
                }

                data.IsPhotoOfTheDay = true;
            }

            Game.Services.GetService<BakingService>()?.OthersEvents?.NotifyPhotoOfTheDayPublished();
        }

        /// <summary>
        /// Returns the reaction counts per type, their total points and the perk points. Returns
        /// null when no photo is chosen today or when its cake is no longer among the kitchen's
        /// cakes. The reaction counts include a random part, so each call can return different
        /// numbers.
        /// </summary>
        public Tuple<Dictionary<SocialReactionType, int>, int, int> GetPhotoOfTheDayResultData()
        {
            if (CurrentPhotoOfTheDayData == null)
            {
                return null;
            }

            Cake currentCake = 
                Game.KitchenServices?.ObjectContainer?.GetObjects<Cake>(false)?.Find(value => value.GlobalId == CurrentPhotoOfTheDayData.PhotoOfTheDayCakeId);
            if (currentCake == null)
            {
                return null;
            }

            var reactions = TemporalSingleton<PhotoOfTheDayManager>.Me.PhotoOfTheDayHelperProcessComponent.GetReactionsAmount(currentCake);

            int reactionPoints = 0;
            // Adds each reaction type's configured points once per reaction; for example, 3 likes
            // worth 2 points each and 1 heart worth 5 give 11.
            foreach (KeyValuePair<SocialReactionType,int> element in reactions)
            {
                for (int i = 0; i < element.Value; i++)
                {
                    reactionPoints += Game.Configurations.Baking.SocialReactions.GetReactionPoints(element.Key);
                }
            }

            int perkPoints = TemporalSingleton<PhotoOfTheDayManager>.Me.PhotoOfTheDayHelperProcessComponent.GetPerkPointsAmonut();
             
            // The caller gets its own copy of the counts dictionary.
            return new Tuple<Dictionary<SocialReactionType, int>, int, int>(new Dictionary<SocialReactionType, int>(reactions), reactionPoints, perkPoints);
        }

        private bool IsDayCorrect(int dayNumber)
        {
            return Game.CurrentBakingGameService.BakingTime.CurrentDay == dayNumber;
        }

        /// <summary>
        /// Registers with the save system here and unregisters in OnDestroy, so the component is
        /// saved only while it exists.
        /// </summary>
        protected virtual void Start()
        {
            Game.SaveLoadManager.RegisterToSave(this);
        }

        protected virtual void OnDestroy()
        {
            Game.SaveLoadManager.UnregisterFromSave(this);
        }

        public ISavePack SaveYourself()
        {
            PhotoOfTheDayDataSave savePack = new PhotoOfTheDayDataSave();
            savePack.Set(DataCollection);
            return savePack;
        }
    }
}
