namespace ApplicationPriorityChanger
{
    /// <summary>
    /// プロセス情報取得エラー時にプロセス情報を記憶しておくためのクラス
    /// </summary>
    class ErrorProcessInfo
    {
        /// <summary>
        /// エラーログ用プロパティ（プロセス名）
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// エラーログ用プロパティ（プロセスID）
        /// </summary>
        public int ID { get; set; }
    }
}
