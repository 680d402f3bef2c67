/// <summary>
/// GooglePlayGames実績ID
/// </summary>
public class GPGSIds
{
    /// <summary>
    /// フレンドリー2
    /// </summary>
    public const string achievement_clear_professionallv1_50_stages =
        "CgkIm77soLsPEAIQNQ";
    /// <summary>
    /// リズミカル2
    /// </summary>
    public const string achievement_clear_beginnerlv2_10_stages =
        "CgkIm77soLsPEAIQDg";
    /// <summary>
    /// 基礎の終わり = フレンドリー1
    /// </summary>
    public const string achievement_clear_professionallv3_first_stage =
        "CgkIm77soLsPEAIQOw";
    /// <summary>
    /// 完全な基礎 = ビギナー5
    /// </summary>
    public const string achievement_clear_all_beginnerlv5_stages =
        "CgkIm77soLsPEAIQHA";
    /// <summary>
    /// リズミカル3
    /// </summary>
    public const string achievement_clear_beginnerlv3_50_stages =
        "CgkIm77soLsPEAIQEw";
    /// <summary>
    /// 理解し始めた感じ = エキスパート1
    /// </summary>
    public const string achievement_clear_all_expertlv1_stages =
        "CgkIm77soLsPEAIQIQ";
    /// <summary>
    /// パズルマスター2
    /// </summary>
    public const string achievement_clear_masterlv2_first_stage =
        "CgkIm77soLsPEAIQTA";
    /// <summary>
    /// リズミカル2
    /// </summary>
    public const string achievement_clear_beginnerlv2_50_stages =
        "CgkIm77soLsPEAIQDw";
    /// <summary>
    /// 初めてのパズル = ビギナー1
    /// </summary>
    public const string achievement_clear_beginnerlv1_first_stage =
        "CgkIm77soLsPEAIQCQ";
    /// <summary>
    /// パズルマスター5
    /// </summary>
    public const string achievement_clear_all_masterlv5_stages =
        "CgkIm77soLsPEAIQWw";
    /// <summary>
    /// フレンドリー1
    /// </summary>
    public const string achievement_clear_professionallv1_first_stage =
        "CgkIm77soLsPEAIQMw";
    /// <summary>
    /// マイスター2
    /// </summary>
    public const string achievement_clear_professionallv4_50_stages =
        "CgkIm77soLsPEAIQQQ";
    /// <summary>
    /// リズミカル4
    /// </summary>
    public const string achievement_clear_beginnerlv4_50_stages =
        "CgkIm77soLsPEAIQFw";
    /// <summary>
    /// 慎重な理解 = ビギナー2
    /// </summary>
    public const string achievement_clear_all_beginnerlv2_stages =
        "CgkIm77soLsPEAIQEA";
    /// <summary>
    /// マイスター4
    /// </summary>
    public const string achievement_clear_professionallv5_10_stages =
        "CgkIm77soLsPEAIQRA";
    /// <summary>
    /// パズルマスター2
    /// </summary>
    public const string achievement_clear_all_masterlv2_stages =
        "CgkIm77soLsPEAIQTw";
    /// <summary>
    /// パズルマスター2
    /// </summary>
    public const string achievement_clear_masterlv2_50_stages =
        "CgkIm77soLsPEAIQTg";
    /// <summary>
    /// フレンドリー 完全な理解
    /// </summary>
    public const string achievement_clear_all_professionallv1_stages =
        "CgkIm77soLsPEAIQNg";
    /// <summary>
    /// スーパーマスター1
    /// </summary>
    public const string achievement_clear_masterlv1_50_stages =
        "CgkIm77soLsPEAIQSg";
    /// <summary>
    /// リズミカル1
    /// </summary>
    public const string achievement_clear_beginnerlv4_first_stage =
        "CgkIm77soLsPEAIQFQ";
    /// <summary>
    /// パズルマスター4
    /// </summary>
    public const string achievement_clear_masterlv4_10_stages =
        "CgkIm77soLsPEAIQVQ";
    /// <summary>
    /// リズミカル5
    /// </summary>
    public const string achievement_clear_beginnerlv5_10_stages =
        "CgkIm77soLsPEAIQGg";
    /// <summary>
    /// リズミカル3
    /// </summary>
    public const string achievement_clear_beginnerlv4_10_stages =
        "CgkIm77soLsPEAIQFg";
    /// <summary>
    /// 完全にわかる = ビギナー3
    /// </summary>
    public const string achievement_clear_all_beginner_stages =
        "CgkIm77soLsPEAIQHQ";
    /// <summary>
    /// パズルの達人3
    /// </summary>
    public const string achievement_clear_all_expertlv3_stages =
        "CgkIm77soLsPEAIQKQ";
    /// <summary>
    /// パズルの達人5
    /// </summary>
    public const string achievement_clear_expertlv5_first_stage =
        "CgkIm77soLsPEAIQLg";
    /// <summary>
    /// アイアンマスター = 全部
    /// </summary>
    public const string achievement_clear_all_stages =
        "CgkIm77soLsPEAIQXQ";
    /// <summary>
    /// リズミカル4
    /// </summary>
    public const string achievement_clear_all_beginnerlv4_stages =
        "CgkIm77soLsPEAIQGA";
    /// <summary>
    /// パズルマスター5
    /// </summary>
    public const string achievement_clear_masterlv5_10_stages =
        "CgkIm77soLsPEAIQWQ";
    /// <summary>
    /// パズルマスター5
    /// </summary>
    public const string achievement_clear_masterlv5_50_stages =
        "CgkIm77soLsPEAIQWg";
    /// <summary>
    /// パズルマスター1
    /// </summary>
    public const string achievement_clear_masterlv1_first_stage =
        "CgkIm77soLsPEAIQSA";
    /// <summary>
    /// リズミカル1
    /// </summary>
    public const string achievement_clear_beginnerlv1_10_stages =
        "CgkIm77soLsPEAIQCg";
    /// <summary>
    /// パズルマスター3
    /// </summary>
    public const string achievement_clear_masterlv3_10_stages =
        "CgkIm77soLsPEAIQUQ";
    /// <summary>
    /// パズルマスター2
    /// </summary>
    public const string achievement_clear_masterlv2_10_stages =
        "CgkIm77soLsPEAIQTQ";
    /// <summary>
    /// パズルの達人2
    /// </summary>
    public const string achievement_clear_expertlv2_first_stage =
        "CgkIm77soLsPEAIQIg";
    /// <summary>
    /// リズミカル1
    /// </summary>
    public const string achievement_clear_all_beginnerlv1_stages =
        "CgkIm77soLsPEAIQDA";
    /// <summary>
    /// パズルマスター1
    /// </summary>
    public const string achievement_clear_masterlv1_10_stages =
        "CgkIm77soLsPEAIQSQ";
    /// <summary>
    /// パズルマスター3
    /// </summary>
    public const string achievement_clear_masterlv3_50_stages =
        "CgkIm77soLsPEAIQUg";
    /// <summary>
    /// パズルの王者 = マスター
    /// </summary>
    public const string achievement_clear_all_master_stages =
        "CgkIm77soLsPEAIQXA";
    /// <summary>
    /// パズルマスター1
    /// </summary>
    public const string achievement_clear_all_masterlv1_stages =
        "CgkIm77soLsPEAIQSw";
    /// <summary>
    /// パズルの達人4
    /// </summary>
    public const string achievement_clear_expertlv4_50_stages =
        "CgkIm77soLsPEAIQLA";
    /// <summary>
    /// マイスター5
    /// </summary>
    public const string achievement_clear_professionallv5_first_stage =
        "CgkIm77soLsPEAIQQw";
    /// <summary>
    /// パズルマスター4
    /// </summary>
    public const string achievement_clear_masterlv4_first_stage =
        "CgkIm77soLsPEAIQVA";
    /// <summary>
    /// リズミカル2
    /// </summary>
    public const string achievement_clear_beginnerlv3_first_stage =
        "CgkIm77soLsPEAIQEQ";
    /// <summary>
    /// マイスター4
    /// </summary>
    public const string achievement_clear_all_professionallv4_stages =
        "CgkIm77soLsPEAIQQg";
    /// <summary>
    /// パズルの達人 = エキスパート
    /// </summary>
    public const string achievement_clear_all_expert_stages =
        "CgkIm77soLsPEAIQMg";
    /// <summary>
    /// リズミカル1
    /// </summary>
    public const string achievement_clear_beginnerlv1_50_stages =
        "CgkIm77soLsPEAIQCw";
    /// <summary>
    /// ステージ制覇者 = 全部
    /// </summary>
    public const string leaderboard_clear_stages =
        "CgkIm77soLsPEAIQBw";
    /// <summary>
    /// フレンドリー2
    /// </summary>
    public const string achievement_clear_professionallv2_first_stage =
        "CgkIm77soLsPEAIQNw";
    /// <summary>
    /// リズミカル3
    /// </summary>
    public const string achievement_clear_all_beginnerlv3_stages =
        "CgkIm77soLsPEAIQFA";
    /// <summary>
    /// パズルの達人1
    /// </summary>
    public const string achievement_clear_expertlv1_10_stages =
        "CgkIm77soLsPEAIQHw";
    /// <summary>
    /// リズミカル5
    /// </summary>
    public const string achievement_clear_beginnerlv5_50_stages =
        "CgkIm77soLsPEAIQGw";
    /// <summary>
    /// パズルの達人3
    /// </summary>
    public const string achievement_clear_expertlv3_50_stages =
        "CgkIm77soLsPEAIQKA";
    /// <summary>
    /// フレンドリー 全部理解した感じ
    /// </summary>
    public const string achievement_clear_all_professionallv3_stages =
        "CgkIm77soLsPEAIQPg";
    /// <summary>
    /// パズルの達人2
    /// </summary>
    public const string achievement_clear_expertlv2_50_stages =
        "CgkIm77soLsPEAIQJA";
    /// <summary>
    /// パズルの達人1
    /// </summary>
    public const string achievement_clear_expertlv1_50_stages =
        "CgkIm77soLsPEAIQIA";
    /// <summary>
    /// パズルの達人4
    /// </summary>
    public const string achievement_clear_expertlv4_first_stage =
        "CgkIm77soLsPEAIQKg";
    /// <summary>
    /// パズルの達人1
    /// </summary>
    public const string achievement_clear_expertlv1_first_stage =
        "CgkIm77soLsPEAIQHg";
    /// <summary>
    /// リズミカル5
    /// </summary>
    public const string achievement_clear_beginnerlv5_first_stage =
        "CgkIm77soLsPEAIQGQ";
    /// <summary>
    /// パズルの達人5 = エキスパート5
    /// </summary>
    public const string achievement_clear_all_expertlv5_stages =
        "CgkIm77soLsPEAIQMQ";
    /// <summary>
    /// マイスター1
    /// </summary>
    public const string achievement_clear_professionallv4_first_stage =
        "CgkIm77soLsPEAIQPw";
    /// <summary>
    /// パズルマスター4 = パズルマスター
    /// </summary>
    public const string achievement_clear_all_masterlv4_stages =
        "CgkIm77soLsPEAIQVw";
    /// <summary>
    /// パズルの達人5
    /// </summary>
    public const string achievement_clear_expertlv5_50_stages =
        "CgkIm77soLsPEAIQMA";
    /// <summary>
    /// パズルマスター3
    /// </summary>
    public const string achievement_clear_masterlv3_first_stage =
        "CgkIm77soLsPEAIQUA";
    /// <summary>
    /// パズルの達人2
    /// </summary>
    public const string achievement_clear_all_expertlv2_stages =
        "CgkIm77soLsPEAIQJQ";
    /// <summary>
    /// パズルの達人5
    /// </summary>
    public const string achievement_clear_expertlv5_10_stages =
        "CgkIm77soLsPEAIQLw";
    /// <summary>
    /// パズルの達人4
    /// </summary>
    public const string achievement_clear_expertlv4_10_stages =
        "CgkIm77soLsPEAIQKw";
    /// <summary>
    /// パズルマスター4
    /// </summary>
    public const string achievement_clear_masterlv4_50_stages =
        "CgkIm77soLsPEAIQVg";
    /// <summary>
    /// マイスター4
    /// </summary>
    public const string achievement_clear_all_professionallv5_stages =
        "CgkIm77soLsPEAIQRg";
    /// <summary>
    /// パズルの達人3
    /// </summary>
    public const string achievement_clear_expertlv3_10_stages =
        "CgkIm77soLsPEAIQJw";
    /// <summary>
    /// 初めてのパズル = ビギナー完全クリア
    /// </summary>
    public const string achievement_clear_beginnerlv2_first_stage =
        "CgkIm77soLsPEAIQDQ";
    /// <summary>
    /// パズルの達人2
    /// </summary>
    public const string achievement_clear_expertlv3_first_stage =
        "CgkIm77soLsPEAIQJg";
    /// <summary>
    /// パズルの達人2
    /// </summary>
    public const string achievement_clear_expertlv2_10_stages =
        "CgkIm77soLsPEAIQIw";
    /// <summary>
    /// フレンドリー2
    /// </summary>
    public const string achievement_clear_professionallv2_10_stages =
        "CgkIm77soLsPEAIQOA";
    /// <summary>
    /// パズルマスター3
    /// </summary>
    public const string achievement_clear_all_masterlv3_stages =
        "CgkIm77soLsPEAIQUw";
    /// <summary>
    /// フレンドリー1
    /// </summary>
    public const string achievement_clear_all_professionallv2_stages =
        "CgkIm77soLsPEAIQOg";
    /// <summary>
    /// マイスター3
    /// </summary>
    public const string achievement_clear_professionallv4_10_stages =
        "CgkIm77soLsPEAIQQA";
    /// <summary>
    /// フレンドリー3
    /// </summary>
    public const string achievement_clear_professionallv3_10_stages =
        "CgkIm77soLsPEAIQPA";
    /// <summary>
    /// マイスター5
    /// </summary>
    public const string achievement_clear_professionallv5_50_stages =
        "CgkIm77soLsPEAIQRQ";
    /// <summary>
    /// 完全に理解した感じ = フレンドリー完全クリア
    /// </summary>
    public const string achievement_clear_all_professional_stages =
        "CgkIm77soLsPEAIQRw";
    /// <summary>
    /// パズルマスター5
    /// </summary>
    public const string achievement_clear_masterlv5_first_stage =
        "CgkIm77soLsPEAIQWA";
    /// <summary>
    /// フレンドリー1
    /// </summary>
    public const string achievement_clear_professionallv1_10_stages =
        "CgkIm77soLsPEAIQNA";
    /// <summary>
    /// パズルの達人4
    /// </summary>
    public const string achievement_clear_all_expertlv4_stages =
        "CgkIm77soLsPEAIQLQ";
    /// <summary>
    /// フレンドリー3
    /// </summary>
    public const string achievement_clear_professionallv3_50_stages =
        "CgkIm77soLsPEAIQPQ";
    /// <summary>
    /// フレンドリー2
    /// </summary>
    public const string achievement_clear_professionallv2_50_stages =
        "CgkIm77soLsPEAIQOQ";
    /// <summary>
    /// リズミカル3
    /// </summary>
    public const string achievement_clear_beginnerlv3_10_stages =
        "CgkIm77soLsPEAIQEg";
}
