/// <summary>
/// Classifies an in-app product as consumable, non-consumable or a subscription.
/// </summary>
public enum AN_InAppType {
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2
}
