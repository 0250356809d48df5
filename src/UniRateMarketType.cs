/*
 * Marketplace choices: Google Play or the Amazon Appstore.
 */
using UnityEngine;

public enum UniRateMarketType
{
    GooglePlay,
    AmazonAppstore
}
