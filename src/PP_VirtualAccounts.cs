/*
 * Holds virtual account balances parsed from a JSON "accounts" array in a static list shared by
 * all callers. didRetrieveVaccounts refills the list on each call and returns its first entry.
 * GetStarVAccount returns that same entry afterwards, until the next refill.
 */
using System;

using UnityEngine;
using System.Collections.Generic;

using LitJson;

public class VAccount
{
    public long amt_total;
    public long amt_cash;
    public long amt_point;
    public long amt_mileage;
    public long app_cash_id;
    public long account_id;
    public long member_id;
    public long app_id;

    public VAccount()
    {
        
    }
}

public class VirtualAccounts
{
    public VirtualAccounts(){
    }
    
    /// <summary>
    /// Null until the first didRetrieveVaccounts call; after that the same list is cleared and
    /// refilled in place.
    /// </summary>
    public static List<VAccount> _vaccount_list = null;

    public static VAccount GetStarVAccount()
    {
        if( _vaccount_list == null || _vaccount_list.Count <= 0 )
        {
            return null;
        }

        return _vaccount_list[0];
    }
    
    public static VAccount didRetrieveVaccounts(string msg)
    {
        if(_vaccount_list == null)
        {
            _vaccount_list = new List<VAccount>();
        }
        else 
        {
            // Accounts from an earlier call are dropped even if this parse finds none.
            _vaccount_list.Clear();
        }

        PPParserJson _parser = new PPParserJson(msg);

        if (_parser.ArrayStart("accounts"))
        {
            for(;;)
            {
                if (_parser.ArrayEnd())
                    break;
                
                if (_parser.Token == JsonToken.ObjectStart)
                {
                    VAccount _vaccount = new VAccount();
                    for(;;)
                    {
                        if (_parser.ObjectEnd())
                            break;

                        // When any GetValueLong call returns true, the loop restarts for the next
                        // key; when none match, the Read below moves on one token.
                        if(_parser.GetValueLong("app_id", ref _vaccount.app_id))
                            continue;
                        else if(_parser.GetValueLong("member_id", ref _vaccount.member_id))
                            continue;
                        else if(_parser.GetValueLong("account_id", ref _vaccount.account_id))
                            continue;
                        else if(_parser.GetValueLong("app_cash_id", ref _vaccount.app_cash_id))
                            continue;
                        else if(_parser.GetValueLong("amt_total", ref _vaccount.amt_total))
                            continue;
                        else if(_parser.GetValueLong("amt_cash", ref _vaccount.amt_cash))
                            continue;
                        else if(_parser.GetValueLong("amt_point", ref _vaccount.amt_point))
                            continue;
                        else if(_parser.GetValueLong("amt_mileage", ref _vaccount.amt_mileage))
                            continue;
                        
                        _parser.Read();
                    }

                    // Accounts without a positive member_id are discarded, so a member_id of 0, or
                    // a missing key that leaves the default 0, keeps the entry out.
                    if(_vaccount.member_id > 0)
                    {
                        _vaccount_list.Add(_vaccount);
                    }
                    else 
                    {
                        _vaccount = null;
                    }

                    
                }
            }
        } 
        else
        {
            Debug.LogError("VirtualAccounts - didRetrieveVaccounts() - ArrayStart accounts - ERROR");
        }

        _parser = null;

        // Returns the first kept account, or null when none was kept or the "accounts" array was
        // not found.
        if (_vaccount_list.Count <= 0)
        {
            return null;
        }
        else
        {
            return _vaccount_list[0];
        }
    }

    /// <summary>
    /// Logs the list reference, then each stored account's fields, one line per field.
    /// </summary>
    private static void Print_VAccountList()
    {
        Debug.Log(" _vaccount_list = " + _vaccount_list);
        if (_vaccount_list != null) {
            foreach (VAccount _accItem in _vaccount_list) {
                Debug.Log("- app_id : " + _accItem.app_id);
                Debug.Log("- member_id : " + _accItem.member_id);
                Debug.Log("- account_id : " + _accItem.account_id);
                Debug.Log("- app_cash_id : " + _accItem.app_cash_id);
                Debug.Log("- amt_total : " + _accItem.amt_total);
                Debug.Log("- amt_cash : " + _accItem.amt_cash);
                Debug.Log("- amt_point : " + _accItem.amt_point);
                Debug.Log("- amt_mileage : " + _accItem.amt_mileage);
            }
        }
    }
    
}
