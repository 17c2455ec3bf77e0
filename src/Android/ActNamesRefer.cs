/*
 * Maps ActNames members to and from their text names and turns a name into a screen change on
 * MainActivity. PerformAction parses the name with Enum.Parse and switches on the result.
 * Depending on the member, it replaces the current fragment through ReplaceFragment and
 * GetFragment, switches a home tab, starts the SendMail activity, opens a RichDialogs dialog, or
 * calls an account or explore helper.
 */
using Android.Content;
using System;
using System.Collections.Generic;

namespace Shared.Sydero.Android
{
    public class ActNamesRefer
    {
        /// <summary>
        /// Returns the enum member's identifier, so for a named member
        /// GetActivtyFromName(GetShortName(x)) gives x back.
        /// </summary>
        public static string GetShortName (ActNames activity)
		{
            return activity.ToString();
		}

        public static ActNames GetActivtyFromName(string name)
        {
            // Enum.Parse is case-sensitive here, so "Inbox" does not match inbox. A null, empty or
            // unknown name throws instead of returning a default.
            return (ActNames)Enum.Parse(typeof(ActNames), name);
        }

        public static void PerformAction(string name, MainActivity context)
		{
			Intent i = new Intent();

            // A null or empty name skips the dispatch, so the call does nothing.
            if (!string.IsNullOrEmpty(name))
            {
                try
                {
					// A name that is not an ActNames member makes Enum.Parse throw, and the catch
					// below ends the call with no navigation.
					switch ((ActNames)Enum.Parse(typeof(ActNames), name))
					{
						case ActNames.accounts:

                            // The empty dictionary means the fragment gets no arguments.
                            context.ReplaceFragment(LanguageConstants.Label_Accounts, context.GetFragment(new Fragment_Accounts(), new Dictionary<string, object>() {
					}), true);
							break;

						case ActNames.business:

                            // business and dashboard both land on the Dashboard home tab.
                            context.ReplaceTabFragment(HomeTabs.Dashboard, null, true);
                            break;

						case ActNames.compose:

							// The intent created above is used only by this branch.
							i.SetClass(context, typeof(SendMail));
							context.StartActivity(i);
							break;
						case ActNames.contacts:

                            context.ReplaceFragment(LanguageConstants.Label_Contacts, context.GetFragment(new Fragment_Contacts(), new Dictionary<string, object>() {
					}), true);
							break;

						case ActNames.inbox:

							break;
						case ActNames.outbox:

                            context.ReplaceFragment(LanguageConstants.Label_Outbox, context.GetFragment(new Fragment_SentLocal(), new Dictionary<string, object>() {
					}), true);
							break;

						case ActNames.refer:

							RichDialogs rd = new RichDialogs(context);
							rd.Createdialogue_Refer("");
							break;

						case ActNames.shareid:

							RichDialogs rd1 = new RichDialogs(context);
							rd1.Createdialogue_ReferID();
							break;

						case ActNames.search:

                            // Search opens scoped to the Inbox through the FolderName argument.
                            context.ReplaceFragment(LanguageConstants.Label_SearchMails, context.GetFragment(new Fragment_SearchMail(), new Dictionary<string, object>() {
								{ "FolderName", "Inbox" },
					}), true);
							break;
						case ActNames.sent:

                            // Sent mail reuses the generic folder fragment, told which folder to
                            // show by FolderName "Sent Items" and titled by Title.
                            context.ReplaceFragment(LanguageConstants.Label_SentMails, context.GetFragment(new Fragment_IFolders(), new Dictionary<string, object>() {
								{ "Title", LanguageConstants.Label_SentMails },
								{ "FolderName", "Sent Items" },
					}), true);
							break;

						case ActNames.settings:

                            context.ReplaceFragment(LanguageConstants.Label_Settings, context.GetFragment(new Fragment_Settings(), new Dictionary<string, object>() {
					}), true);
							break;

						case ActNames.gmail:

                            Fragment_Accounts.AddGmail(context);
							break;

						case ActNames.outlook:
						// outlook and hotmail share one account-adding flow.
						case ActNames.hotmail:

                            Fragment_Accounts.AddOutlook(context);
							break;

						case ActNames.explore:

                            Utility.Explore(context);
							break;

                        case ActNames.mysms:

                            context.ReplaceTabFragment(HomeTabs.MySMS, null, true);
                            break;

                        case ActNames.dashboard:

                            context.ReplaceTabFragment(HomeTabs.Dashboard, null, true);
                            break;
                    }
                }
                catch(Exception e)
                {
                    
                }
            }
            else
            {

            }
		}
    }
}
