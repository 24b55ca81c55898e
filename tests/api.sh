#!/usr/bin/env bash
cd "$(dirname "$0")/.." && rm -f pim.db && dotnet build || exit 1
dotnet bin/Debug/net10.0/GALREVAN.PIM.Apis.dll --urls http://127.0.0.1:5099 >/dev/null &
trap "kill $!" EXIT
g=/proc/sys/kernel/random/uuid B=http://127.0.0.1:5099/v1/uom-category
A=$(<$g) U=$(<$g) p=0 f=0
curl -s --retry 30 --retry-delay 1 --retry-connrefused $B >/dev/null
c() { curl -s -H "X-Application-Id: $A" -H "X-User-Id: $U" "$@"; }
t() { [[ $(c "${@:3}") =~ $2 ]] && ((++p)) || { ((++f)); echo "FAIL $1"; }; }
id=$(c --json '{"code":"W","name":"Weight"}' $B | cut -d'"' -f6)
c --json '{"code":"M","name":"Mass"}' $B >/dev/null
t create '"createdBy":"'$U'".*"code":"L"' --json '{"code":"L","name":"Length"}' ${B/v1/api/v1}
t list '"total":2,"data":\[\{[^{]*"W"[^{]*]' -G $B -d page=2 -d size=1 -d sort=Code --data-urlencode 'filter={"Name":"e"}'
t get '"code":"W"' $B/$id
t by-code '"name":"Mass"' $B/by-code/M
t check-code-exist '"data":true' "$B/check-code-exist?code=L"
t update '"updatedBy":"'$U'".*"name":"Wt"' -X PUT --json '{"code":"W","name":"Wt"}' $B/$id
t update-unknown 'UomCategory Not Found' -X PUT --json '{}' $B/$U
t delete-many '^\{"data":\[\{"id":"'$id'"' --json "[\"$id\"]" $B/delete/many
echo "$p passed, $f failed"
((f == 0))
