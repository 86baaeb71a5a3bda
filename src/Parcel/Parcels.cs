/*
 * The parcels the caravan brings to the shelter.
 */
using System;
using System.Collections.Generic;

namespace Parcel
{
    public class Parcels
    {
        /// <summary>
        /// Parcels are kept in the order they were made, each with its name key.
        /// </summary>
        public List<(List<ParcelElementData> elements, string nameKey)> Created { get; } = new List<(List<ParcelElementData>, string)>();

        public event Action<List<ParcelElementData>> ParcelCreated;

        public void CreateParcel(List<ParcelElementData> elements, string nameKey)
        {
            Created.Add((elements, nameKey));
            // The event fires after the parcel is recorded, so handlers already find it in
            // Created, but they receive only its elements.
            ParcelCreated?.Invoke(elements);
        }
    }
}
