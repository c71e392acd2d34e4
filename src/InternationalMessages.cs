/*
 * Builds the inbox messages for the international game mode and files them in the current user's
 * managed club. Add creates a Message stamped with the international game's date, lets
 * GenerateText fill it, and appends it to that club's message list; no message is created while
 * club messages are disabled. GenerateText reads its inputs from the message's Params array by a
 * fixed position for each message type, fills translated templates, sets the title, body,
 * importance and info box fields, and trims long titles at the end. Three private helpers supply
 * the deadline messages with injured players and strong players left out of the lineup.
 * DeleteAtIndex removes an entry from the same list that Add appends to.
 */
using ZFBrowser;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using DG.Tweening;

/// <summary>
/// Every method here is static and reaches game state through InternationalGame.Instance and
/// Game.instance. Each message list touched is the one of the managed club at index g_currUser, so
/// the current user must be set before any call.
/// </summary>
public class InternationalMessages : Messages
{

    /// <summary>
    /// Returns null when club messages are off, so callers must check the result. The extra
    /// arguments become the message's parameters, and their order for each type is fixed by the
    /// matching case in GenerateText. Text is generated before the message joins the list, so the
    /// list never holds a message without text.
    /// </summary>
    public static Message Add(int msgType, params object[] variableArgumentPlaceholder)
    {
        Message newMessage = null;
        if (Game.instance.ClubMessagesEnabled)
        {
            newMessage = new Message();
            // The timestamp is taken from the international game's clock, not from Game.instance.
            newMessage.Date = InternationalGame.Instance.CurrentDate;
            newMessage.Type = msgType;
            // Read is set to false only while the game is still on its start date. On any later
            // date, Read keeps whatever value a new Message starts with.
            if(Game.instance.CurrentDate == Game.instance.StartDate)
            {
                newMessage.Read = false;
            }
            
            // Params is empty on a fresh Message, so the arguments passed here are the ones
            // GenerateText copies onto the message and reads.
            GenerateText(newMessage, msgType, variableArgumentPlaceholder);

            // The message is appended to the end of the current user's list, so list order follows
            // creation order. DeleteAtIndex takes indices into this same list.
            InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].messages.Add(newMessage);
        }
        return newMessage;
    }

    #region Generate Text
    /// <summary>
    /// Fills Text and FullText, and for some types Important, InfoBoxType, InfoBoxID1, SubType and
    /// questions, from the message type and its parameters. Each case reads Params by fixed index
    /// and casts the values. A caller must therefore supply exactly the boxed types a case expects:
    /// unboxing with (int) fails on a boxed short or long. A wrong type, a short array or a failed
    /// lookup raises an exception, and the catch at the end turns it into an error message so it
    /// never escapes to the caller.
    /// </summary>
    public static void GenerateText(Message message, int msgType, object[] messageParams)
    {
        string text = string.Empty;

        int system_type;
        string s_player = string.Empty;
        int player;
        string teamname;
        string score = string.Empty;
        string competition;
        int position;
        Scout scout = null;
        List<int> list = new List<int>();
        int percentage;
        List<string> list2 = new List<string>();
        string responses = string.Empty;
        string question;
        string isPolitical = string.Empty;
        bool isShuffled = true;
        int numOfResponses;
        string qhtml = string.Empty;
        string qOpt;
        string qOpts = string.Empty;
        string qIndex = string.Empty;
        string randEvType = string.Empty;
        List<RandEvResponse> options = null;
        string stringID = string.Empty;
        string qID;
        RandEvResponse response;
        string qCheck = string.Empty;
        string reactionToResponseStringID = string.Empty;
        string QTplate = string.Empty;
        string replaceToString = string.Empty;
        QuestionDetails QDetails = null;
        string[] MsgParamx = null;
        // The club id below is that of the club managed by the current user. Many templates use it
        // as the country for nationality and name lookups.
        InternationalGame game = InternationalGame.Instance;
        ManagedClubInter[] managedClub = InternationalGame.Instance.ManagedClub;
        int id = managedClub[InternationalGame.Instance.g_currUser].ClubID;
        // A message that already has body text is left untouched, so calling this again does
        // nothing. The same holds for a message whose FullText was set to an error by the catch
        // below.
        if (message.FullText.Length > 0)
        {
            return;
        }

        // Parameters already stored on the message take priority over the ones passed in. The
        // cases below read only message.Params, so messageParams is used only when the message had
        // none.
        if (message.Params == null || message.Params.Length == 0)
        {
            message.Params = messageParams;
        }

        try
        {
            // Dispatches on the type number. The cases assign directly to message fields and share
            // the locals declared above, so values such as team1, team2 and scoreline are reset at
            // the start of each case that uses them.
            switch (msgType)
            {
                default:


                    // An unrecognised type still produces a message, with the raw type number in
                    // both the title and the body, so it appears in the inbox instead of failing.
                    message.Text = "UNKNOWN MESSAGE TYPE " + msgType;
                    message.FullText = message.Text;
                    break;

                #region Messages
                case (int)InternationalMessageType.N_MANAGER_INTRO:

                    // Builds four paragraphs separated by blank lines: a greeting with the
                    // manager's name and nationality, the round expectations, the group prediction
                    // and the friendlies.
                    message.Text = Translation.GetText("new-manager-message-title");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("new-manager-message-content"), new Dictionary<string, string>()
                    {
                        {
                          "name",
                          ManagerData.GetName(0)  
                          
                        },
                        {
                            "country",
                            CountryData.GetNationality(id)
                        }

                    });

                    // The expectation is compared with the translated group-round text, so
                    // GetRoundExpectations must return text in the same language. When the two
                    // match, the shorter low-expectation paragraph, which has no round number, is
                    // used instead.
                    string roundExp = InternationalClub.GetRoundExpectations(id);
                    if (roundExp != Translation.GetText("competition-round-groups"))
                        message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("new-manager-expections-content"), new Dictionary<string, string>()
                        {
                            {
                                "country",
                                CountryData.GetName(id)
                            },
                            {
                                "round number",
                                roundExp
                            },
                            {
                                "International Cup","International Cup"
                            }
                        });
                    else
                        message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("new-manager-expections-low-content"), new Dictionary<string, string>()
                        {
                            {
                                "country",
                                CountryData.GetName(id)
                            }

                        });

                    // The group prediction reads indices 0 to 2, so the club's group must yield at
                    // least three other clubs. With fewer, the indexing throws and the whole
                    // message becomes an error.
                    string[] otherClubsInGroup = InternationalClub.GetOtherClubsInGroup(id);
                    message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("new-manager-group-prediction-msg"), new Dictionary<string, string>()
                    {
                        {
                            "country",
                            CountryData.GetName(id)
                        },
                        {
                            "difficulty",
                            InternationalClub.GetGroupDifficulty(id)
                        },
                        {
                            "team name 1",
                            otherClubsInGroup[0]
                        },
                        {
                            "team name 2",
                            otherClubsInGroup[1]
                        },
                        {
                            "team name 3",
                            otherClubsInGroup[2]
                        }

                    });

                    // The friendlies paragraph likewise needs two opponents, at indices 0 and 1.
                    string[] friendlies = InternationalComp.GetFriendlies(id);
                    message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("new-manager-friendlies-msg"), new Dictionary<string, string>()
                    {
                        {
                            "country",
                            CountryData.GetName(id)
                        },
                        {
                            "opponent1",
                            friendlies[0]
                        },
                        {
                            "opponent2",
                            friendlies[1]
                        }
                    });

                    // Only the intro and the deadline, big-event and media-question cases mark a
                    // message as important; the other cases leave Important as it was.
                    message.Important = true;
                    message.InfoBoxType = (int)MessageInfoBox.FrankAlderia;

                    break;

                case (int)InternationalMessageType.N_LEADING_GOALSCORER:

                    // Params: [0] is the player id and [1] the goal count. The country named in
                    // the text is looked up from the player's club, not passed in.
                    player = (int)message.Params[0];
                    int teamID = InternationalPlayer.GetClubID(player);

                    int n = (int)message.Params[1];
                    message.Text = Translation.TemplateReplace(Translation.GetText("player-leading-goalscorer-title"), new Dictionary<string, string>()
                    {
                        {
                            "Player name",Player.GetName(player,false)
                        }
                    });

                    message.FullText = Translation.TemplateReplace(Translation.GetText("player-leading-goalscorer-msg"), new Dictionary<string, string>()
                    {
                        {
                            "player",Player.GetName(player,false)
                        },
                        {
                            "country", InternationalClub.GetName(teamID)
                        },
                        {
                            "n",n.ToString()
                        }

                    });



                    // The leading-goalscorer, player-of-the-month, leading-assister and
                    // clean-sheet cases share this info box type.
                    message.InfoBoxType = (int)MessageInfoBox.PlayerOfTheMonth;

                    break;

                case (int)InternationalMessageType.N_PLAYER_OF_MONTH:

                    player = (int)message.Params[0];
                    teamID = InternationalPlayer.GetClubID(player);
                    // Params: [0] is the player id, [1] a second club id used for team name 2, and
                    // [2] the number shown as n. Team name 1 is the player's own club.
                    int id_1 = (int)message.Params[1];
                    int n_ = (int)message.Params[2];

                    message.Text = Translation.GetText("player-mom-title");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("player-mom-msg"), new Dictionary<string, string>()
                    {
                        {
                            "player",Player.GetName(player,false)
                        },
                        {
                            "team name 1",InternationalClub.GetName(teamID)
                        },
                        {
                             "team name 2",InternationalClub.GetName(id_1)
                        },
                        {
                            "n",n_.ToString()
                        }

                    });


                    message.InfoBoxType = (int)MessageInfoBox.PlayerOfTheMonth;

                    break;

                case (int)InternationalMessageType.N_LEADING_ASSISTER:

                    // Same layout as the goalscorer case: [0] is the player id and [1] the assist
                    // count.
                    player = (int)message.Params[0];
                    teamID = InternationalPlayer.GetClubID(player);
                    int n_te = (int)message.Params[1];
                    message.Text = Translation.TemplateReplace(Translation.GetText("player-leading-assists-title"), new Dictionary<string, string>()
                    {
                        {
                            "Player name",Player.GetName(player,false)
                        }
                    });

                    message.FullText = Translation.TemplateReplace(Translation.GetText("player-leading-assists-msg"), new Dictionary<string, string>()
                    {
                        {
                            "player",Player.GetName(player,false)
                        },
                        {
                            "country", InternationalClub.GetName(teamID)
                        },
                        {
                            "n",n_te.ToString()
                        }

                    });


                    message.InfoBoxType = (int)MessageInfoBox.PlayerOfTheMonth;

                    break;

                case (int)InternationalMessageType.N_LEADING_CS:

                    // Same layout again: [0] is the player id and [1] the clean-sheet count.
                    player = (int)message.Params[0];
                    teamID = InternationalPlayer.GetClubID(player);
                    int cs = (int)message.Params[1];
                    message.Text = Translation.TemplateReplace(Translation.GetText("player-most-clean-sheets-title"), new Dictionary<string, string>()
                    {
                        {
                            "Player name",Player.GetName(player,false)
                        }
                    });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("player-most-clean-sheets-msg"), new Dictionary<string, string>()
                    {
                        {
                            "player",Player.GetName(player,false)
                        },
                        {
                            "country", InternationalClub.GetName(teamID)
                        },
                        {
                            "n",cs.ToString()
                        }

                    });

                    message.InfoBoxType = (int)MessageInfoBox.PlayerOfTheMonth;

                    break;

                case (int)InternationalMessageType.N_PLAYER_INJURED:

                    player = (int)message.Params[0];
                    system_type = (int)message.Params[1];

                    // The injury length in days is read from index 3.
                    int days = (int)message.Params[3];

                    message.Text = Translation.GetText("squad-injury-title");

                    // The text depends on the length of the injury. Over 42 days names the player
                    // and appends advice. Under 7 days gives the day count. From 7 to 42 days
                    // inclusive, it gives a week count and appends advice. All three bands use the
                    // same info box.
                    if (days > 42)
                    {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("squad-injury-msg-content-1"), new Dictionary<string, string>()
                        {
                            {
                                "player",Player.GetName(player,false)
                            }
                        });

                        message.FullText += Environment.NewLine + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("squad-injury-msg-advice"), new Dictionary<string, string>()
                        {
                            {
                                "player",Player.GetName(player,false)
                            }

                        });

                        message.InfoBoxType = (int)MessageInfoBox.Injured;
                    }
                    else if (days < 7)
                    {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("squad-injury-msg-content-2"), new Dictionary<string, string>()
                        {
                            {
                                "player",Player.GetName(player,false)
                            },
                            {
                                "n",days.ToString()
                            }

                        });

                        message.InfoBoxType = (int)MessageInfoBox.Injured;
                    }
                    else
                    {
                        // Weeks are days divided by 7, then rounded. For example, 10 days gives
                        // 1.43, shown as 1; 11 days gives 1.57, shown as 2; 42 days gives exactly
                        // 6. An integer number of days divided by 7 never lands on a half, so the
                        // rounding mode makes no difference here.
                        message.FullText = Translation.TemplateReplace(Translation.GetText("squad-injury-msg-3"), new Dictionary<string, string>()
                        {
                            {
                                "player",Player.GetName(player,false)
                            },
                            {
                                "n",Math.Round(days/7.0f).ToString()
                            }

                        });

                        message.FullText += Environment.NewLine + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("squad-injury-msg-advice"), new Dictionary<string, string>()
                        {
                            {
                                "player",Player.GetName(player,false)
                            }

                        });

                        message.InfoBoxType = (int)MessageInfoBox.Injured;
                    }
                    break;

                case (int)InternationalMessageType.N_TEAM_SHOCK_RESULT:

                    // Params: [0] and [1] are club ids, [2] and [3] their scores in the same
                    // order, and [4] a flag that keeps that order when true. When it is false,
                    // both the names and the scores are swapped, so each club is still paired with
                    // its own score.
                    int team1ID = (int)message.Params[0];
                    int team2ID = (int)message.Params[1];

                    int team1ID_score = (int)message.Params[2];
                    int team2ID_score = (int)message.Params[3];

                    bool homeIsScoreLeft = (bool)message.Params[4];

                    string scoreline = string.Empty;

                    string team1 = string.Empty;
                    string team2 = string.Empty;

                    // For example, Params {5, 9, 2, 1, false} gives team1 as club 9, team2 as club
                    // 5 and the scoreline "1 - 2". With true, it gives club 5, then club 9, and "2
                    // - 1".
                    if (homeIsScoreLeft)
                    {
                        team1 = InternationalClub.GetName(team1ID);
                        team2 = InternationalClub.GetName(team2ID);

                        scoreline = team1ID_score.ToString() + " - " + team2ID_score.ToString();
                    }
                    else
                    {
                        team1 = InternationalClub.GetName(team2ID);
                        team2 = InternationalClub.GetName(team1ID);

                        scoreline = team2ID_score.ToString() + " - " + team1ID_score.ToString();
                    }

                    message.Text = Translation.GetText("club-shock-result-title");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("club-shock-result-msg"), new Dictionary<string, string>()
                    {
                        {
                            "team name 1",team1
                        },
                        {
                            "team name 2",team2
                        },
                        {
                            "Score", scoreline
                        }

                    });

                    message.InfoBoxType = (int)MessageInfoBox.ClubRival;

                    break;

                case (int)InternationalMessageType.N_UPCOMING_FAVOURITES:

                    // Same five-parameter layout and swapping as the shock-result case. Only team1
                    // appears in the title.
                    team1ID = (int)message.Params[0];
                    team2ID = (int)message.Params[1];

                    team1ID_score = (int)message.Params[2];
                    team2ID_score = (int)message.Params[3];

                    homeIsScoreLeft = (bool)message.Params[4];

                    scoreline = string.Empty;

                    team1 = string.Empty;
                    team2 = string.Empty;

                    if (homeIsScoreLeft)
                    {
                        team1 = InternationalClub.GetName(team1ID);
                        team2 = InternationalClub.GetName(team2ID);

                        scoreline = team1ID_score.ToString() + " - " + team2ID_score.ToString();
                    }
                    else
                    {
                        team1 = InternationalClub.GetName(team2ID);
                        team2 = InternationalClub.GetName(team1ID);

                        scoreline = team2ID_score.ToString() + " - " + team1ID_score.ToString();
                    }

                    message.Text = Translation.TemplateReplace(Translation.GetText("club-upcoming-favourites-title"), new Dictionary<string, string>()
                    {

                        {
                            "team name 1", team1
                        }

                    });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("club-upcoming-favourites-msg"), new Dictionary<string, string>()
                    {
                        {
                            "team name 1",team1
                        },
                        {
                            "team name 2",team2
                        },
                        {
                            "Score", scoreline
                        }

                    });

                    message.InfoBoxType = (int)MessageInfoBox.ClubRival;

                    break;

                case (int)InternationalMessageType.N_ELIMINATED_FROM_COMP:

                    // Same layout and name swapping as above, but no scoreline is built for this
                    // case.
                    team1ID = (int)message.Params[0];
                    team2ID = (int)message.Params[1];

                    team1ID_score = (int)message.Params[2];
                    team2ID_score = (int)message.Params[3];

                    homeIsScoreLeft = (bool)message.Params[4];

                    scoreline = string.Empty;

                    team1 = string.Empty;
                    team2 = string.Empty;

                    if (homeIsScoreLeft)
                    {
                        team1 = InternationalClub.GetName(team1ID);
                        team2 = InternationalClub.GetName(team2ID);

                    }
                    else
                    {
                        team1 = InternationalClub.GetName(team2ID);
                        team2 = InternationalClub.GetName(team1ID);

                    }

                    // The title's team name 1 is filled with team2. In the body, team name 1 takes
                    // team2 and team name 2 takes team1, so the club in the second slot after the
                    // swap is named first in both.
                    message.Text = Translation.TemplateReplace(Translation.GetText("club-elimation-title"), new Dictionary<string, string>()
                    {
                        {
                            "team name 1",team2
                        }

                    });

                    message.FullText = Translation.TemplateReplace(Translation.GetText("club-elimation-msg"), new Dictionary<string, string>()
                    {
                        {
                            "team name 2", team1
                        },
                        {
                             "team name 1",team2
                        }

                    });

                    message.InfoBoxType = (int)MessageInfoBox.ClubRival;

                    break;

                case (int)InternationalMessageType.N_UPCOMING_NEW_COMP:

                    // Same layout and swapping as above. The scoreline goes into a placeholder
                    // named result rather than Score. This case sets no InfoBoxType, so the field
                    // keeps whatever the message already held.
                    team1ID = (int)message.Params[0];
                    team2ID = (int)message.Params[1];

                    team1ID_score = (int)message.Params[2];
                    team2ID_score = (int)message.Params[3];

                    homeIsScoreLeft = (bool)message.Params[4];

                    scoreline = string.Empty;

                    team1 = string.Empty;
                    team2 = string.Empty;

                    if (homeIsScoreLeft)
                    {
                        team1 = InternationalClub.GetName(team1ID);
                        team2 = InternationalClub.GetName(team2ID);

                        scoreline = team1ID_score.ToString() + " - " + team2ID_score.ToString();
                    }
                    else
                    {
                        team1 = InternationalClub.GetName(team2ID);
                        team2 = InternationalClub.GetName(team1ID);

                        scoreline = team2ID_score.ToString() + " - " + team1ID_score.ToString();
                    }

                    message.Text = Translation.TemplateReplace(Translation.GetText("club-knockout-qualification-title"), new Dictionary<string, string>()
                    {

                        {
                            "team name 1", team1
                        }

                    });

                    message.FullText = Translation.TemplateReplace(Translation.GetText("club-knockout-qualification-msg"), new Dictionary<string, string>()
                    {
                        {
                            "team name 1",team1
                        },
                        {
                            "team name 2",team2
                        },
                        {
                            "result", scoreline
                        }

                    });
                    break;

                case (int)InternationalMessageType.N_DEADLINE_APPROACHING:

                   
                    message.Text = Translation.GetText("squad-deadline-upcoming-title");
                    // Params[0] is shown as n through ToString, so any boxed type works here,
                    // unlike the casts in other cases.
                    message.FullText = Translation.TemplateReplace(Translation.GetText("squad-deadline-upcoming-message"), new Dictionary<string, string>()
                    {
                        {
                            "n",message.Params[0].ToString()
                        }

                    });

                    // Appends the list of injured players after the main text. It must run after
                    // FullText is assigned, because it appends to that text.
                    WarnUserOfInjuredPlayers(message);

                    message.Important = true;
                    message.InfoBoxType = (int)MessageInfoBox.Trophy;

                    break;

                case (int)InternationalMessageType.N_DEADLINE_REACHED:

                    // Same as the previous case without a day count, and with the same
                    // injured-player list appended.
                    message.Text = Translation.GetText("squad-deadline-title");
                    message.FullText = Translation.GetText("squad-deadline-message");

                    WarnUserOfInjuredPlayers(message);

                    message.Important = true;
                    message.InfoBoxType = (int)MessageInfoBox.Trophy;

                    break;

                case (int)InternationalMessageType.N_DEADLINE_PASSED:

                    message.Text = Translation.TemplateReplace(Translation.GetText("squad-deadline-passed-title"), new Dictionary<string, string>()
                    {
                        {
                            "manager",ManagerData.GetName(0)
                        },
                        {
                            "23","23"
                        }

                    });

                    message.SubType = Game.instance.Random.GetRand(1);

                    // All three lookups run before the choice below, whichever branch is finally
                    // used. Their results are used only by the subtype switch that follows.
                    List<int> injuredPlayers = InternationalClub.GetInjuredPlayers();
                    int highestRatedPlayerNotInFirstTeam = GetHighestRatedPlayerNotInFirstTeam(id);
                    int[] threeHighestRatedPlayersNotInFirstTeam = GetThreeHighestRatedPlayerNotInFirstTeam(id);
                    Helpers.NotFullyPorted("Better method to choose a message based on the players selected");
                    message.Important = true;

                    string highRated = string.Empty;
                    // The choice follows a fixed priority: more than one injured player first,
                    // then one strong player outside the lineup, then three such players, then
                    // exactly one injured player, and otherwise the default. For example, one
                    // injured player together with a qualifying strong player selects the
                    // single-player text, because that check comes first.
                    if (injuredPlayers.Count > 1)
                    {
                        message.SubType = (int)MessageSubTypes.InjuredPlayers;
                    }
                    else if (highestRatedPlayerNotInFirstTeam != -1)
                    {
                        message.SubType = (int)MessageSubTypes.HighRatedPlayers;
                    }
                    else if (threeHighestRatedPlayersNotInFirstTeam[2] != 0)
                    {
                        // Slot 2 is nonzero only when the helper found three qualifying players,
                        // because unfilled slots stay 0.
                        message.SubType = (int)MessageSubTypes.HighRatedPlayersMultiple;
                    }
                    else if (injuredPlayers.Count == 1)
                    {
                        message.SubType = (int)MessageSubTypes.OneInjuredPlayer;
                    }
                    else
                    {
                        message.SubType = (int)MessageSubTypes.Default;
                    }

                    string s;
                    // This switch matches raw numbers, so the MessageSubTypes values assigned
                    // above must line up with cases 0 to 4. A subtype with no matching case leaves
                    // FullText as it was.
                    switch (message.SubType)
                    {

                        case 0:
                            message.FullText = s = Translation.TemplateReplace(Translation.GetText("squad-deadline-passed-msg-1"), new Dictionary<string, string>()
                            {
                          
                            {
                                "23","23"
                            },
                             {
                                "International Cup","International Cup"
                            }

                            });
                            break;

                        case 1:
                            message.FullText = Translation.TemplateReplace(Translation.GetText("squad-deadline-passed-msg-2"), new Dictionary<string, string>()
                            {
                                {
                                "nationality",CountryData.GetNationality(id)
                                  
                            },
                            {
                            "player",Player.GetName(highestRatedPlayerNotInFirstTeam,false)
                            }

                            });
                            break;

                        case 2:

                            // Joins the three names with commas, giving "A, B, C". Only the first
                            // two names get a separator after them.
                            for (int i = 0; i < 3; i++)
                            {
                                highRated += Player.GetName(threeHighestRatedPlayersNotInFirstTeam[i], false);


                                if (i < 2)
                                {
                                    highRated += ", ";
                                }
                            }

                            message.FullText = Translation.TemplateReplace(Translation.GetText("squad-deadline-passed-msg-3"), new Dictionary<string, string>()
                            {
                                {
                                    "nationality",CountryData.GetNationality(id)
                                      
                                },
                                {
                                    "list of players", highRated
                                }


                            });
                            break;

                        case 3:
                            // Reads index 0 of the injured list. This subtype is chosen only when
                            // the list has exactly one entry.
                            message.FullText = Translation.TemplateReplace(Translation.GetText("squad-deadline-passed-msg-4"), new Dictionary<string, string>()
                            {
                                {
                                "nationality",CountryData.GetNationality(id)
                                  
                            },
                            {
                            "player",Player.GetName(injuredPlayers[0],false)
                            }

                            });
                            break;

                        case 4:
                            // Lists every injured player, separated by a comma and a space. This
                            // subtype is chosen only when there are at least two. highRated serves
                            // as the buffer and starts empty, because only one case of the switch
                            // runs.
                            for (int i = 0; i < injuredPlayers.Count; i++)
                            {
                                highRated += Player.GetName(injuredPlayers[i], false);


                                if (i < (injuredPlayers.Count - 1))
                                {
                                    highRated += ", ";
                                }
                            }

                            message.FullText = Translation.TemplateReplace(Translation.GetText("squad-deadline-passed-msg-5"), new Dictionary<string, string>()
                            {
                                {
                                    "nationality",CountryData.GetNationality(id)
                                      
                                },
                                {
                                    "list of players", highRated
                                }
                               

                            });
                            break;
                    }
                    // All variants of the deadline-passed message share this info box.
                    message.InfoBoxType = (int)MessageInfoBox.ImportantDate;
                    break;

                #endregion

                // Big Events
                #region Big Events

                

                case (int)InternationalMessageType.N_END_GROUP_STAGE:
                    // Params: [0] to [2] are three clubs for the first paragraph, [3] one club for
                    // the msg-2 paragraph, [4] to [6] three clubs listed at the end, and [7] an
                    // optional club id or -1.
                    message.Text = Translation.GetText("group-stage-complete-title");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("group-stage-complete-msg-0"), new Dictionary<string, string>()
                    {
                        {
                            "International Cup","International Cup"
                        }

                    });

                    message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("group-stage-complete-msg-1"), new Dictionary<string, string>()
                    {
                        {
                          "team name 1",InternationalClub.GetName((int)message.Params[0])  
                          
                        },
                         {
                          "team name 2",InternationalClub.GetName((int)message.Params[1])

                        },
                        {
                            "team name 3",InternationalClub.GetName((int)message.Params[2])
                        }

                    });

                    // A value of -1 in slot 7 skips the msg-4 paragraph; any other value is
                    // treated as a club id. When present, that paragraph is placed before the
                    // msg-2 paragraph.
                    if (((int)message.Params[7]) != -1)
                        message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("group-stage-complete-msg-4"), new Dictionary<string, string>()
                        {
                        {
                          "team name 5",InternationalClub.GetName((int)message.Params[7])

                           }
                        });

                    message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("group-stage-complete-msg-2"), new Dictionary<string, string>()
                    {
                        {
                          "team name 4",InternationalClub.GetName((int)message.Params[3])

                        }

                    });

                    string[] teamName = new string[3];
                    teamName[0] = InternationalClub.GetName((int)message.Params[4]);
                    teamName[1] = InternationalClub.GetName((int)message.Params[5]);
                    teamName[2] = InternationalClub.GetName((int)message.Params[6]);

                    // The last three clubs each go on their own line under the msg-3 heading, with
                    // a comma after the first two: "A," then "B," then "C" on separate lines.
                    message.FullText = message.FullText + System.Environment.NewLine + System.Environment.NewLine + Translation.GetText("group-stage-complete-msg-3");
                    for (int i = 0; i < 3; i++)
                    {
                        message.FullText = message.FullText + System.Environment.NewLine + teamName[i];
                        if (i < 2)
                        {
                            message.FullText += ",";
                        }
                    }

                    message.Important = true;
                    message.InfoBoxType = (int)MessageInfoBox.Quarters;


                    break;

                case (int)InternationalMessageType.N_TEAM_FINISH_GROUP:

                    // The same random number selects both the a template and the b template, so
                    // the two always come as a matched pair. The translations must contain a key
                    // for every value GetRand(2) can return.
                    int rand = Game.instance.Random.GetRand(2);
                    // Params: [0] and [1] are teams for paragraph a, [2] and [3] teams for
                    // paragraph b, [4] the group name (shown through ToString), [5] a club id and
                    // [6] a count for the closing paragraph, and [7] a flag.
                    message.Text = Translation.TemplateReplace(Translation.GetText("group-complete-title"), new Dictionary<string, string>()
                    {
                        {
                            "groupname",message.Params[4].ToString()
                        }

                    });

                    message.FullText = Translation.TemplateReplace(Translation.GetText("group-complete-msg-a" + rand), new Dictionary<string, string>()
                    {
                        {
                            "team name 1",InternationalClub.GetName((int)message.Params[0])
                        },
                        {
                            "team name 2",InternationalClub.GetName((int)message.Params[1])
                        },
                        {
                            "International Cup",Translation.GetText("group-stage")
                        }
                    });


                    message.FullText += Environment.NewLine + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("group-complete-msg-b" + rand), new Dictionary<string, string>()
                    {
                        {
                            "team name 3",InternationalClub.GetName((int)message.Params[2])
                        },
                        {
                            "team name 4",InternationalClub.GetName((int)message.Params[3])
                        },
                        {
                            "International Cup",Translation.GetText("group-stage")
                        }
                    });

                    // The closing paragraph is chosen as follows. c1 is used when the count in [6]
                    // is above 9 and club [5] is neither [2] nor [3]. c2 is used whenever club [5]
                    // equals [2] or [3], whatever the count. Otherwise c0 is used only if the flag
                    // in [7] is true, and there is no closing paragraph when it is false. For
                    // example, [5]=12 with [2]=12 gives c2; [5]=7 with [6]=10 gives c1; [5]=7 with
                    // [6]=9 falls through to the flag. The flag in [7] is unboxed only when that
                    // last test is reached.
                    if ((int)message.Params[6] > 9 && ((int)message.Params[5]) != ((int)message.Params[2]) && ((int)message.Params[5]) != ((int)message.Params[3]))
                        message.FullText += Environment.NewLine + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("group-complete-msg-c1"), new Dictionary<string, string>()
                        {
                            {
                                "team name GS",InternationalClub.GetName((int)message.Params[5])
                            },
                            {
                                "n",message.Params[6].ToString()
                            }
                        });
                    else if (((int)message.Params[5]) == ((int)message.Params[2]) || ((int)message.Params[5]) == ((int)message.Params[3]))
                    {
                        message.FullText += Environment.NewLine + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("group-complete-msg-c2"), new Dictionary<string, string>()
                        {
                            {
                                "team name GS",InternationalClub.GetName((int)message.Params[5])
                            },
                            {
                                "n",message.Params[6].ToString()
                            }
                        });
                    }
                    else if ((bool)message.Params[7])
                    {
                        message.FullText += Environment.NewLine + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("group-complete-msg-c0"), new Dictionary<string, string>()
                        {
                            {
                                "team name 1",InternationalClub.GetName((int)message.Params[0])
                            }
                        });
                    }

                    message.Important = true;
                    message.InfoBoxType = (int)MessageInfoBox.Last16;

                    break;

                case (int)InternationalMessageType.N_END_LAST16:
                    // The round number is filled with the literal text "16", not a translated
                    // string.
                    message.Text = Translation.TemplateReplace(Translation.GetText("last-16-complete-title"), new Dictionary<string, string>()
                    {
                        {
                          "number","16"  
                        }

                    });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("last-16-complete-msg-0"), new Dictionary<string, string>()
                    {
                        {
                          "International Cup","International Cup"
                        }

                    });

                    // Params: [0] and [1] are two clubs, [2] a flag selecting template 1a when
                    // true and 1b when false, and [3] to [5] three more clubs for the
                    // round-complete-msg-2 paragraph.
                    string adjTimeID = (bool)message.Params[2] ? "round-complete-msg-1a" : "round-complete-msg-1b";
                    message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText(adjTimeID), new Dictionary<string, string>()
                    {
                        {
                            "team name 1",InternationalClub.GetName((int)message.Params[0])
                        },
                        {
                            "team name 2",InternationalClub.GetName((int)message.Params[1])
                        }

                    });

                    message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("round-complete-msg-2"), new Dictionary<string, string>()
                    {
                        {
                            "team name 3",InternationalClub.GetName((int)message.Params[3])
                        },
                        {
                            "team name 4",InternationalClub.GetName((int)message.Params[4])
                        },
                        {
                            "team name 5",InternationalClub.GetName((int)message.Params[5])
                        }
                    });

                    message.Important = true;
                    message.InfoBoxType = (int)MessageInfoBox.Quarters;


                    break;

                // Same parameter layout and shared round templates as the last-16 case, with the
                // quarter-final heading and opening.
                case (int)InternationalMessageType.N_END_QUARTERS:
                    message.Text = Translation.GetText("quarter-complete-title");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("quarter-complete-msg-0"), new Dictionary<string, string>()
                    {
                        {
                          "International Cup","International Cup"
                        }

                    });

                    adjTimeID = (bool)message.Params[2] ? "round-complete-msg-1a" : "round-complete-msg-1b";
                    message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText(adjTimeID), new Dictionary<string, string>()
                    {
                        {
                            "team name 1",InternationalClub.GetName((int)message.Params[0])
                        },
                        {
                            "team name 2",InternationalClub.GetName((int)message.Params[1])
                        }

                    });

                    message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("round-complete-msg-2"), new Dictionary<string, string>()
                    {
                        {
                            "team name 3",InternationalClub.GetName((int)message.Params[3])
                        },
                        {
                            "team name 4",InternationalClub.GetName((int)message.Params[4])
                        },
                        {
                            "team name 5", InternationalClub.GetName((int)message.Params[5])
                        }

                    });

                    message.Important = true;
                    message.InfoBoxType = (int)MessageInfoBox.Quarters;


                    break;

                // Params: [0] and [1] are the clubs named in both the title and the first
                // paragraph, and [2] and [3] the clubs in the second paragraph.
                case (int)InternationalMessageType.N_END_SEMIS:
                    message.Text = Translation.TemplateReplace(Translation.GetText("semi-complete-title"), new Dictionary<string, string>()
            {
                {
                    "team 1",InternationalClub.GetName((int)message.Params[0])
                },
                {
                    "team 2",InternationalClub.GetName((int)message.Params[1])
                },
                {
                    "International Cup","International Cup"
                }
            });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("semi-complete-msg-0"), new Dictionary<string, string>()
                    {
                        {
                          "International Cup","International Cup"
                        }

                    });
                    message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("semi-complete-msg-1"), new Dictionary<string, string>()
            {
                {
                    "team name 1",InternationalClub.GetName((int)message.Params[0])
                },
                {
                    "team name 2",InternationalClub.GetName((int)message.Params[1])
                },
                {
                     "International Cup","International Cup"
                }
            });

                    message.FullText += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("semi-complete-msg-2"), new Dictionary<string, string>()
            {
                {
                    "team name 3",InternationalClub.GetName((int)message.Params[2])
                },
                {
                    "team name 4",InternationalClub.GetName((int)message.Params[3])
                }
            });

                    message.Important = true;
                    message.InfoBoxType = (int)MessageInfoBox.Nov;


                    break;

                #endregion

                // Training related messages
                #region training related messages

                case (int)InternationalMessageType.N_TRAINING_GOOD_PLAYER_MATCH://Likes Training: Player have a good match
                    // All four training cases take Params[0] as the player id and also store it as
                    // InfoBoxID1, which gives the animated training box its player.
                    message.Text = Translation.GetText("training-report");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("training-report-good-1"), new Dictionary<string, string>()
                    {
                        {
                            "player",Player.GetName((int)message.Params[0],false)
                        }

                    });

                    message.InfoBoxType = (int)MessageInfoBox.AnimatedTraining;
                    message.InfoBoxID1 = (int)message.Params[0];

                    break;

                case (int)InternationalMessageType.N_TRAINING_GOOD_PLAYER_GOAL://Likes Training: Player Scores a goal
                    message.Text = Translation.GetText("training-report");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("training-report-good-2"), new Dictionary<string, string>()
                    {
                        {
                            "player",Player.GetName((int)message.Params[0],false)
                        }

                    });

                    message.InfoBoxType = (int)MessageInfoBox.AnimatedTraining;
                    message.InfoBoxID1 = (int)message.Params[0];

                    break;

                case (int)InternationalMessageType.N_TRAINING_BAD_PLAYER_MATCH://Doesn't like Training: Player have a bad match
                    message.Text = Translation.GetText("training-report");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("training-report-bad-1"), new Dictionary<string, string>()
                    {
                        {
                            "player",Player.GetName((int)message.Params[0],false)
                        }

                    });

                    message.InfoBoxType = (int)MessageInfoBox.AnimatedTraining;
                    message.InfoBoxID1 = (int)message.Params[0];

                    break;

                case (int)InternationalMessageType.N_TRAINING_BAD_PLAYER_CONCEDE://Doesn't like Training: Player Concedes a goal
                    message.Text = Translation.GetText("training-report");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("training-report-bad-2"), new Dictionary<string, string>()
                    {
                        {
                           "player",Player.GetName((int)message.Params[0],false)
                        }

                    });

                    message.InfoBoxType = (int)MessageInfoBox.AnimatedTraining;
                    message.InfoBoxID1 = (int)message.Params[0];

                    break;

                #endregion

                // Scouting
                #region scouting related messages

                case (int)InternationalMessageType.N_FINAL_SCOUT_REPORT:

                    message.Text = Translation.GetText("scout-report");
                    // The title is the plain heading. The body repeats that heading wrapped in a
                    // size tag, which TextMeshPro rich text renders larger, and follows it with a
                    // blank line.
                    message.FullText = "<size=50>" + Translation.GetText("scout-report") + "</size>\n";
                    message.FullText += "\n";
                    // Params layout: [0] and [1] clubs, [2] and [3] strings printed side by side,
                    // [4] stadium id, [5] competition type, and [6] formation id. The formation must
                    // be boxed as a short, because unboxing an int there throws.
                    message.FullText += Helpers.getCompetitionName((int)message.Params[5]) + "\n";
                    // The lines run in this order: competition, the two clubs joined by the
                    // translated versus word, the two side-by-side strings, the stadium, a blank
                    // line, then the formation prediction. The values at [2] and [3] must be boxed
                    // strings, because the string cast fails on any other type.
                    message.FullText += InternationalClub.GetName((int)message.Params[0]) + " " + Translation.GetText("Versus") + " " + InternationalClub.GetName((int)message.Params[1]) + "\n";
                    message.FullText += (string)message.Params[2] + " " + (string)message.Params[3] + "\n";
                    message.FullText += StadiumData.GetName((int)message.Params[4]) + "\n";
                    message.FullText += "\n";
                    message.FullText += Translation.TemplateReplace(Translation.GetText("scout-opponent-predict"), new Dictionary<string, string>() {
                {
                    "Scout",Translation.GetText("staff-type-scout")
                },
                {
                    "formation",FormationData.GetName((short)message.Params[6])
                }
            }) + "\n";
                   

                    message.InfoBoxType = (int)MessageInfoBox.ScoutReport;

                    break;

                #endregion

                // Red Card Messages
                #region red card messages

                case (int)InternationalMessageType.N_RED_CARD_COUNCIL_RESPONSE:

                    // SubType is forced to 0, so the inner switch always takes case 0. The player
                    // is named by surname only. Params: [0] is the player id, which also becomes
                    // InfoBoxID1, and [1] is the opposing club id.
                    message.SubType = 0;
                    switch (message.SubType)
                    {
                        default: break;
                        case 0:

                            message.Text = Translation.GetText("randev-PG-IT-0");
                            message.FullText = Translation.TemplateReplace(Translation.GetText("media-question-red-competition"), new Dictionary<string, string>()
                            {
                                {
                                    "player",Player.GetSurname((int)message.Params[0])
                                },
                                {
                                    "team name 2",InternationalClub.GetName((int)message.Params[1])
                                }
                            });

                            message.InfoBoxType = (int)MessageInfoBox.PlayerOfTheMonth;
                            message.InfoBoxID1 = (int)message.Params[0];
                            break;
                    }
                    break;

                #endregion

                #region Media Questions 
                
                case (int)InternationalMessageType.N_RED_CARD_MEDIA_QUESTION_ONLY:

                    message.SubType = 0; // This is the only subtype for this message
                    switch (message.SubType)
                    {
                        default: break;
                        case 0:

                            // This is the media title; the body text is built in qhtml and copied
                            // to FullText once the options are set up.
                            message.Text = Translation.GetText("randev-title-media");

                            qhtml = string.Empty;

                            // Question
                            qhtml = qhtml + Translation.GetText("randev-RTF-IT-0") + " ";
                            // The question body is the media intro text, a blank line, then the
                            // question naming the player by surname and the club from Params[1].
                            qhtml += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("media-question-yellow-lightly"), new Dictionary<string, string>()
                            {
                                {
                                "player",Player.GetSurname((int)message.Params[0])
                                },
                                {
                                "team name 2",InternationalClub.GetName((int)message.Params[1])
                                }
                            });


                            message.InfoBoxID1 = (int)message.Params[0];
                            message.InfoBoxType = (int)MessageInfoBox.MediaQuestion;
                            break;
                    }

                    // The response texts are looked up by appending the index to a fixed key, so
                    // keys ending in -0 to -3 must exist in the translations.
                    options = new List<RandEvResponse>();

                    numOfResponses = 4;

                    // Media Responses
                    for (int i = 0; i < numOfResponses; i++)
                    {
                        RandEvResponse response_1 = new RandEvResponse(Translation.GetText("media-yellow-lightly-response-" + i), new List<int>());

                        options.Add(response_1);
                    }

                    qOpts = string.Empty;
                    qIndex = string.Empty;

                    // questions is replaced rather than appended to, so each generation starts
                    // with a fresh list.
                    message.questions = new List<QuestionDetails>();

                    for (int i = 0; i < options.Count; i++)
                    {
                        QDetails = new QuestionDetails();

                        if (i == options.Count - 1)
                        {
                            continue;
                        }

                        response = options[i];

                        qCheck = string.Empty;

                        if (i == 0)
                        {
                            qCheck = "checked=\"checked\"";
                        }

                        // Each QuestionDetails records the option's position in i, the message
                        // parameters flattened by GetParamsAsString in msgID, the type number as
                        // text in msgType, and reactionToResponseStringID, which is empty here, in
                        // qType.
                        replaceToString = GetParamsAsString(message.Params);

                        MsgParamx = new string[] { i.ToString(), replaceToString, msgType.ToString(), reactionToResponseStringID };

                        qIndex = response.stringID;
                        qIndex = Translation.TemplateReplace(qIndex, new Dictionary<string, string>() {
                        {
                            "Player Name",s_player
                        }});
                        qOpt = QTplate;

                        qOpts += Translation.TemplateReplace(qOpt, new Dictionary<string, string>()
                    {
                        {
                            "name",
                            "message-opt"
                        },
                        {
                            "value",
                            string.Join("-", MsgParamx)
                        },
                        {
                            "text",
                            qIndex
                        },
                        {
                            "checked",
                            qCheck
                        }
                    });

                        QDetails.text = qIndex;
                        QDetails.i = i;
                        QDetails.msgID = replaceToString;
                        QDetails.msgType = msgType.ToString();
                        QDetails.qType = reactionToResponseStringID;

                        message.questions.Add(QDetails);
                    }

                    // FullText holds only the question; the options are kept in questions. No
                    // answer is required, but the message is marked important.
                    message.FullText = qhtml;
                    message.ResponseRequired = false;
                    message.Important = true;

                    break;

                // Same structure as the previous case, with the injured-goalscorer question and
                // its response keys, from -0 to -4.
                case (int)InternationalMessageType.N_RED_CARD_MEDIA_QUESTION_AND_COUNCIL:

                    message.SubType = 0; // This is the only subtype for this Message.
                    switch (message.SubType)
                    {
                        default: break;
                        case 0:

                            message.Text = Translation.GetText("randev-title-media");

                            qhtml = string.Empty;

                            // Question
                            qhtml = qhtml + Translation.GetText("randev-RTF-IT-0") + " ";
                            qhtml += System.Environment.NewLine + System.Environment.NewLine + Translation.TemplateReplace(Translation.GetText("media-injury-goalscorer-question"), new Dictionary<string, string>()
                            {
                                {
                                    "player",Player.GetSurname((int)message.Params[0])
                                }
                            });

                            

                            message.InfoBoxID1 = (int)message.Params[0];
                            message.InfoBoxType = (int)MessageInfoBox.MediaQuestion;
                            break;
                    }

                    options = new List<RandEvResponse>();

                    // Five response keys are looked up here, one more than in the yellow-card
                    // case, so the translations need keys ending in -0 to -4.
                    numOfResponses = 5;

                    // Goal Scorer Injured Response
                    for (int i = 0; i < numOfResponses; i++)
                    {
                        RandEvResponse response_1 = new RandEvResponse(Translation.GetText("media-injury-goalscorer-response-" + i), new List<int>());

                        options.Add(response_1);
                    }


                    qOpts = string.Empty;
                    qIndex = string.Empty;

                    message.questions = new List<QuestionDetails>();

                    for (int i = 0; i < options.Count; i++)
                    {
                        QDetails = new QuestionDetails();

                        if (i == options.Count - 1)
                        {
                            continue;
                        }

                        response = options[i];

                        qCheck = string.Empty;

                        if (i == 0)
                        {
                            qCheck = "checked=\"checked\"";
                        }

                        replaceToString = GetParamsAsString(message.Params);

                        MsgParamx = new string[] { i.ToString(), replaceToString, msgType.ToString(), reactionToResponseStringID };

                        qIndex = response.stringID;
                        qIndex = Translation.TemplateReplace(qIndex, new Dictionary<string, string>() {
                        {
                            "Player Name",s_player
                        }});
                        qOpt = QTplate;

                        qOpts += Translation.TemplateReplace(qOpt, new Dictionary<string, string>()
                    {
                        {
                            "name",
                            "message-opt"
                        },
                        {
                            "value",
                            string.Join("-", MsgParamx)
                        },
                        {
                            "text",
                            qIndex
                        },
                        {
                            "checked",
                            qCheck
                        }
                    });

                        QDetails.text = qIndex;
                        QDetails.i = i;
                        QDetails.msgID = replaceToString;
                        QDetails.msgType = msgType.ToString();
                        QDetails.qType = reactionToResponseStringID;

                        message.questions.Add(QDetails);
                    }

                    message.FullText = qhtml;
                    message.ResponseRequired = false;
                    message.Important = true;

                    break;

                #endregion
            }

            // Titles are capped at 70 characters on desktop and 40 elsewhere. A longer title keeps
            // its first cupLimit characters followed by "...". For example, a 50-character title
            // on mobile becomes 40 characters plus the ellipsis, 43 in all. The cap applies to
            // every case, including the unknown-type default, but is skipped when an exception has
            // already jumped to the catch.
            int cupLimit = Game.isDesktop ? 70 : 40;

            if (message.Text.Length > cupLimit)
            {
                message.Text = message.Text.Substring(0, cupLimit);
                message.Text += "...";
            }
        }
        catch (Exception ex)
        {
            // Any exception in the switch or in the trimming lands here. The error is logged with
            // the type, the title shows the type number, and the body holds the exception message.
            // When that message is non-empty, later calls return early and keep this error text.
            Debug.LogError("Message::GenerateText() - exception whilst generating text for type " + message.Type + " (" + ex.Message + ")");
            message.Text = "ERROR: Message type " + message.Type;
            message.FullText = ex.Message;
        }
    }

    /// <summary>
    /// Appends a heading and then one injured player's name per line to FullText. When nobody is
    /// injured, the text is left as it is. The list comes from InternationalClub.GetInjuredPlayers
    /// with no club argument.
    /// </summary>
    private static void WarnUserOfInjuredPlayers(Message message)
    {
        List<int> injuredPlayers = InternationalClub.GetInjuredPlayers();
        if (injuredPlayers.Count != 0)
        {
            message.FullText = message.FullText + System.Environment.NewLine + System.Environment.NewLine + Translation.GetText("squad-deadline-injured-players-message");
            for (int i = 0; i < injuredPlayers.Count; i++)
            {
                message.FullText = message.FullText + System.Environment.NewLine + Player.GetName(injuredPlayers[i],false);
            }
        }
    }

    /// <summary>
    /// Returns the id of the best player of clubid who is outside the current user's lineup, under
    /// 32, not injured and rated above the club's top-fifteen rating. Returns -1 when no player
    /// qualifies. Only the fifteen highest-rated candidates are examined.
    /// </summary>
    private static int GetHighestRatedPlayerNotInFirstTeam(int clubid)
    {
        List<int> list = new List<int>();
        Dictionary<int, int> dictionary = new Dictionary<int, int>();
        list = InternationalClub.GetPlayers(clubid);
        Dictionary<int, PlayerData> g_PlayerData = InternationalGame.Instance.g_PlayerData;
        // Every player in the game is scanned. Club membership is decided by GetClubID, and lineup
        // membership by the current user's Lineup, even when clubid names another club.
        foreach (int current in g_PlayerData.Keys)
        {
            if (!InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Lineup.Contains<int>(current) && InternationalPlayer.GetClubID(current) == clubid)
            {
                // Ratings are truncated to int for sorting, so 80.7 and 80.2 both sort as 80.
                // OrderBy is stable, so such ties keep the order in which g_PlayerData listed
                // them. The final rating test below uses the value without truncation.
                dictionary.Add(current, (int)Player.GetRating(current));
            }
        }
        // The sorted pairs are rebuilt into a dictionary, and the loop below walks its keys in
        // that sorted order.
        dictionary = (from kvp in dictionary
                      orderby kvp.Value descending
                      select kvp).ToDictionary((KeyValuePair<int, int> i) => i.Key, (KeyValuePair<int, int> i) => i.Value);
        // Take(15) limits the search to the top fifteen by rating, so a qualifying player ranked
        // sixteenth or lower is never returned. The first match wins, so the result is the
        // highest-rated player who qualifies.
        foreach (int current2 in dictionary.Keys.Take(15))
        {
            // GetTopFifteenTeamRating is called again for each candidate. The comparison is
            // strictly greater, so a player rated exactly at that value does not qualify.
            if (Player.GetAge(current2) < 32 && !InternationalPlayer.IsInjured(current2, new DateTime(0L)) && Player.GetRating(current2) > InternationalClub.GetTopFifteenTeamRating(clubid))
            {
                return current2;
            }
        }
        return -1;
    }

    /// <summary>
    /// Performs the same search with an age limit of under 30, collecting up to three qualifying
    /// players in rating order.
    /// </summary>
    private static int[] GetThreeHighestRatedPlayerNotInFirstTeam(int clubid)
    {
        // Unfilled slots stay 0. With only two qualifying players, the result is {a, b, 0}, which
        // the deadline message's test on slot 2 treats as too few.
        int[] array = new int[3];
        Dictionary<int, int> dictionary = new Dictionary<int, int>();
        Dictionary<int, PlayerData> g_PlayerData = InternationalGame.Instance.g_PlayerData;
        foreach (int current in g_PlayerData.Keys)
        {
            if (!InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Lineup.Contains<int>(current) && InternationalPlayer.GetClubID(current) == clubid)
            {
                dictionary.Add(current, (int)Player.GetRating(current));
            }
        }
        dictionary = (from kvp in dictionary
                      orderby kvp.Value descending
                      select kvp).ToDictionary((KeyValuePair<int, int> i) => i.Key, (KeyValuePair<int, int> i) => i.Value);
        int num = 0;
        foreach (int current2 in dictionary.Keys.Take(15))
        {
            if (Player.GetAge(current2) < 30 && !InternationalPlayer.IsInjured(current2, new DateTime(0L)) && Player.GetRating(current2) > InternationalClub.GetTopFifteenTeamRating(clubid))
            {
                // Returns as soon as a fourth qualifying player appears. By then the array already
                // holds the best three, so the early exit only skips the remaining checks.
                if (num < 3)
                {
                    array[num] = current2;
                    num++;
                }
                else
                {
                    return array;
                }
            }
        }
        return array;
    }

    #endregion

    /// <summary>
    /// Removes the message at index from the current user's list, the one Add appends to. Later
    /// messages move down by one. An index outside the list makes List.RemoveAt throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static void DeleteAtIndex(int index ){
        InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].messages.RemoveAt(index);
    }
}
