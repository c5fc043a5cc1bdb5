// Stand-in for the offerwall SDK's class, which the plug-in's files have disabled: the type of
// AdvertisingOfferwall's m_offerwall field; nothing is called on it.
public class Offerwall
{
}
