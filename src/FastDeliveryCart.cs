/*
 * Holds the items chosen for a caravan fast delivery, with their quantities and a running total
 * price, and reports changes through events for the interface and its sounds. Adding merges into
 * an existing entry for the same price data, or creates a new entry that carries the cart's
 * removal callback. Removal asks for a count through the optional quantity popup and drops the
 * entry once its quantity reaches zero. The total is adjusted step by step on add and remove, and
 * it is fully recomputed only when the cart is emptied.
 */
using System;
using System.Collections.Generic;
using Configuration;
using Parcel;
using Shelter.GUI.CaravanTrade;
using UnityEngine;

/// <summary>
/// Serves as basically a cart that stores information about what items shall be delivered by the caravan.
/// </summary>
public class FastDeliveryCart
{
	/// <summary>
	/// Event call when an item has been added to the cart
	/// </summary>
	public event Action<GUICaravanTradeListElementData> ItemAdded;

	/// <summary>
	/// Event call when an item has been removed to the cart
	/// </summary>
	public event Action<GUICaravanTradeListElementData> ItemRemoved;

	/// <summary>
	/// Event call when an total value has changed
	/// </summary>
	public event Action<float> ValueChanged;

	/// <summary>
	/// Event when signaling to play the add item sound
	/// </summary>
	public event Action HandleItemAddedSound;

	/// <summary>
	/// Event when signaling to play the remove item sound
	/// </summary>
	public event Action HandleItemRemovedSound;

	public IReadOnlyList<GUICaravanTradeListElementWithPriceData> Items => this.items;

	public float TotalValue
	{
		get => this.cartValue;
		set
		{
			// Near-equal values are ignored, so ValueChanged fires only when the total actually
			// moves.
			if(Mathf.Approximately(this.cartValue, value))
			{
				return;
			}

			this.cartValue = value;

			this.ValueChanged?.Invoke(value);
		}
	}

	private readonly List<GUICaravanTradeListElementWithPriceData> items = new List<GUICaravanTradeListElementWithPriceData>();
	private float cartValue;
	private GUICaravanTradeQuantityPopup quantityPopup;

	/// <summary>
	/// Initializes the delivery cart. The cart itself will create quantity popup targeted to process the quantity for removal.
	/// If such a popup is not needed this way, put null to the fields.
	/// </summary>
	/// <param name="quantityPopup">The popup, or null if multiple removals are not to be handled</param>
	public void Initialize(GUICaravanTradeQuantityPopup quantityPopup)
	{
		this.quantityPopup = quantityPopup;
	}

	/// <summary>
	/// Empties the cart and crearly all items.
	/// </summary>
	public void Empty()
	{
		this.items.Clear();

		this.RecalculateCartValue();
	}

	/// <summary>
	/// Creates a parcel from the items in the cart
	/// </summary>
	public void ConvertToParcel()
	{
		var itemsForParcel = new List<ParcelElementData>();

		// Each cart entry becomes one parcel element with its price data and quantity; the cart
		// itself is left unchanged.
		foreach(var item in this.items)
		{
			itemsForParcel.Add(new ParcelElementData(item.PriceData, item.Quantity));
		}

		Game.CurrentShelterGameService.Parcels.CreateParcel(itemsForParcel, "SHELTER_FD");
	}

	private void RecalculateCartValue()
	{
		// Sums quantity times discounted price: 2 at 3.0 plus 1 at 4.5 gives 10.5, and an empty
		// cart gives 0.
		float cartValue = 0f;

		foreach(GUICaravanTradeListElementWithPriceData item in this.items)
		{
			cartValue += item.Quantity * item.DiscountedPrice;
		}

		this.TotalValue = cartValue;
	}

	/// <summary>
	/// Adds an item to cart by providing the element reference and an item count as a bulk operation.
	/// </summary>
	/// <param name="itemToAdd">The item to be added</param>
	/// <param name="count">The count</param>
	public void AddItem(GUICaravanTradeListElementWithPriceData itemToAdd, int count)
	{
		this.AddItem(itemToAdd.PriceData, count, itemToAdd.HiddenPriceMultiplier);
	}

	/// <summary>
	/// Adds an item to cart by providing the element reference and an item count as a bulk operation.
	/// </summary>
	/// <param name="priceData">The item price data</param>
	/// <param name="count">The count</param>
	/// <param name="priceMultiplier">The price multiplier independent on the global item discount that might not be known to the caller</param>
	public void AddItem(PricesConfigurationData.PriceData priceData, int count, float priceMultiplier)
	{
		// Entries are matched by price data. For an existing entry the new price multiplier is not
		// applied; only its quantity grows.
		GUICaravanTradeListElementWithPriceData existingItem = this.items.Find(x => x.PriceData == priceData);

		if(existingItem != null)
		{
			existingItem.VirtualQuantity += count;
			existingItem.TriggerUpdate();
		}
		else
		{
			existingItem = new GUICaravanTradeListElementWithPriceData(priceData, ShopItemOwnership.Cart, this.RemoveItemFromCart, count);
			existingItem.HiddenPriceMultiplier = priceMultiplier;

			this.items.Add(existingItem);

			this.ItemAdded?.Invoke(existingItem);
		}

		this.HandleItemAddedSound?.Invoke();

		// Adds only the change: adding 3 of an item whose discounted price is 2.5 raises the total
		// by 7.5. A new entry is priced after its multiplier has been set.
		this.TotalValue += existingItem.DiscountedPrice * count;
	}

	private void RemoveItemFromCart(GUICaravanTradeListElementWithPriceData elementData)
	{
		GUICaravanTradeWindowTab.DetermineCount(this.quantityPopup, elementData, -1, "save_remove", count =>
		{
			void HandleDelete(int deleteCount)
            {
				elementData.VirtualQuantity -= deleteCount;

				// The entry leaves the list and ItemRemoved fires only when its quantity reaches
				// zero; a partial removal just refreshes the entry.
				if (elementData.Quantity == 0)
				{
					this.items.Remove(elementData);

					this.ItemRemoved?.Invoke(elementData);
				}
				else
				{
					elementData.TriggerUpdate();
				}

				// The total falls by the removed count times the discounted price, so removing 2
				// at 2.5 lowers it by 5.
				this.TotalValue -= elementData.DiscountedPrice * deleteCount;
			}

			HandleDelete(count);

			this.HandleItemRemovedSound?.Invoke();
		}, true);
	}
}
