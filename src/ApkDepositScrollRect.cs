/*
 * Shows a grid of deposit options that works as a drill-down menu and starts a payment when a leaf
 * option is picked. A public update call builds the top level, prepending the serialized extension
 * entries on the official web build. Each click on an item either opens its children or asks the
 * platform for that method's products. Each level that is opened pushes the current array onto
 * `parents`, and `Back` pops it again. A method with no products is checked against the server's
 * method list before the payment request is sent. Every network step runs after `GetUserOpenID`,
 * so `User.instance.OpenID` is filled in first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ApkDepositScrollRect : DepositScrollRect
{

    /// <summary>
    /// Items in the level shown now; every redraw, click lookup and push reads this array.
    /// </summary>
    IPurchaseItemInfo[] depositMethods;

    /// <summary>
    /// Earlier levels, newest on top, restored one at a time by `Back`.
    /// </summary>
    Stack<IPurchaseItemInfo[]> parents;

    /// <summary>
    /// Entries placed ahead of the caller's list, only when `DepositUIComponent.isOfficalWeb` is
    /// true.
    /// </summary>
    [UnityEngine.SerializeField]
    DepositMethods[] extension;

    /// <summary>
    /// Entry point for a fresh menu: merges the extension entries with the given methods into a new
    /// root level and redraws.
    /// </summary>
    [SerializeField]
    public void UpdateGridItemList(IPurchaseItemInfo[] depositMethods)
    {
        var newDepositMethods = new List<IPurchaseItemInfo>();

        if (DepositUIComponent.isOfficalWeb)
        {
            newDepositMethods.AddRange(extension);
        }
        newDepositMethods.AddRange(depositMethods);

        this.depositMethods = newDepositMethods.ToArray();
        // A new stack drops any earlier drill-down path, so `Back` cannot leave the new root.
        parents = new Stack<IPurchaseItemInfo[]>();
        UpdateGridItemList();
    }
    /// <summary>
    /// Redraws `depositMethods` keyed by `getId()`. A `DepositMethods` entry is shown only when
    /// `pm_hidden` is exactly "n"; items of any other type always pass. Two visible items with the
    /// same id make `ToDictionary` throw.
    /// </summary>
    void UpdateGridItemList()
    {
        UpdateGridItemList(
            depositMethods
            .Where(x => x.GetType() != typeof(DepositMethods) || (x as DepositMethods).pm_hidden == "n")
            .ToDictionary(x => x.getId(), y => y)
        );
    }

    /// <summary>
    /// Scans the current level for the clicked id. "PointCard" only pushes the current level and
    /// redraws nothing, so a later `Back` restores that same list. An item with children becomes a
    /// new level, and a leaf starts the product lookup.
    /// </summary>
    public void OnItemClick(string key)
    {
        foreach (var i in depositMethods)
        {
            if (key == i.getId())
            {
                if (key == "PointCard")
                {
                    parents.Push(depositMethods);
                }
                else if (i.getChilds() != null)
                {
                    parents.Push(depositMethods);
                    // The cast needs the child array to really be a `DepositMethods[]`; any other
                    // array type throws here.
                    depositMethods = ((DepositMethods[])i.getChilds()).Select(x => (IPurchaseItemInfo)x).ToArray();
                    UpdateGridItemList();
                }
                else
                {
                    var method = i as DepositMethods;
                    var product = i as Payment_Products;

                    // The waiting overlay stays up until `OnPaymentProducts` or the payment check
                    // hides it, or the deposit UI is reopened.
                    UIManager.instance.SetWaitingUIshow(true, 0, false, 0);

                    if (method != null || product != null)
                    {
                        (StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage).GetUserOpenID(() =>
                        {
                            Dictionary<string, string> query = new Dictionary<string, string>();
                            query["open_id"] = User.instance.OpenID;
                            // A `Payment_Products` item sends its own id here as `pm_id`, while
                            // its method id goes to the callback.
                            query["pm_id"] = key;

                            if (method != null)
                            {
                                PlayerPlatform.Instance.PlayerGetPaymentProducts(
                                    query,
                                    (json) => OnPaymentProducts(json, method.pm_id)
                                );
                            }
                            else if (product != null)
                            {
                                PlayerPlatform.Instance.PlayerGetPaymentProducts(
                                    query,
                                    (json) => OnPaymentProducts(json, product.pm_id.ToString(), product.pp_id)
                                );
                            }
                        });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles the product list for a method. "error" reopens the deposit UI. An empty or missing
    /// list goes straight to payment with the given ids. Otherwise the products become a new level.
    /// </summary>
    void OnPaymentProducts(string json, string pm_id, string pp_id = null)
    {
        if (json == "error")
        {
            UIManager.instance.HideUI<DepositUI>();
            UIManager.instance.ShowUI<DepositUI>();
            UIManager.instance.SetWaitingUIshow(false);
            return;
        }

        var result = JsonUtility.FromJson<DeposPayments>(json);

        if (result.payment_products == null || !result.payment_products.Any())
        {
            (StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage).GetUserOpenID(() =>
            {
                PlayerSendToPayment(pm_id, pp_id);
            });
        }
        else
        {
            parents.Push(depositMethods);
            depositMethods = result.payment_products.Select(x =>
            {
                // Each product is stamped with the response's `pm_id`, so a later click on it can
                // pass its method id to `PlayerSendToPayment`.
                x.pm_id = result.pm_id;
                return (IPurchaseItemInfo)x;
            }).ToArray();
            // Uses the dictionary overload directly, so this level skips the `pm_hidden` filter.
            UpdateGridItemList(depositMethods.ToDictionary(x => x.getId(), y => y));
            UIManager.instance.SetWaitingUIshow(false);
        }
    }

    /// <summary>
    /// Fetches the user's payment methods and sends the payment only if the reply mentions this
    /// method. `pp_id` is added only when a product was chosen.
    /// </summary>
    void PlayerSendToPayment(string pm_id, string pp_id = null)
    {
        (StageManager.instance.getStageByType(StageType.STAGE_MAIN) as MainStage).GetUserOpenID(() =>
        {
            Dictionary<string, string> getpm_ids = new Dictionary<string, string>();
            getpm_ids["open_id"] = User.instance.OpenID;

            PlayerPlatform.Instance.PlayerGetPaymentMethods(
                getpm_ids,
                (json) =>
                {
                    // The check is a text search. For pm_id "12" the format builds `pm_id":"12`
                    // and looks for it in the raw JSON.
                    if (!json.Contains(string.Format("pm_id{0}:{0}{1}", '"', pm_id)) || json == "error")
                    {
                        UIManager.instance.HideUI<DepositUI>();
                        UIManager.instance.ShowUI<DepositUI>();
                        UIManager.instance.SetWaitingUIshow(false);
                        return;
                    }

                    Dictionary<string, string> data = new Dictionary<string, string>();

                    data.Add("pm_id", pm_id);

                    if (pp_id != null)
                    {
                        data.Add("pp_id", pp_id);
                    }

                    data.Add("open_id", User.instance.OpenID);

                    PlayerPlatform.Instance.PlayerSendToPayment(
                        data
                    );
                }
            );
        });
    }

    /// <summary>
    /// Restores the previous level. It returns false when no level is stored, and also when this
    /// pop emptied the stack. Example: one level deep, Back restores the root, leaves Count 0 and
    /// returns false.
    /// </summary>
    public bool Back()
    {
        if (parents == null || parents.Count == 0)
        {
            return false;
        }

        depositMethods = parents.Pop();

        UpdateGridItemList();

        return parents.Count > 0;
    }
}
